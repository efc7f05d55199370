/*
 * Runs a fast login by account name and reports a result code to a caller-supplied callback, 0
 * meaning success. LoginFast sends the account and device details through ConnectManager and holds
 * MeManager.IsConnecting true while the attempt runs. A successful reply is held back until at
 * least myMinLoginTime has passed since the attempt began, so success is never reported sooner
 * than that.
 */
using System;
using System.Collections;
using Common;
using UnityEngine;

public class LoginProc : MonoBehaviour
{
    public static LoginProc Instance;

    public float myMinLoginTime = 0.7f;
    private float myLoginTime;

    private CallbackWrapper myWrapper;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;

        if (null != myWrapper)
        {
            myWrapper.Clear();
        }
    }

    public void LoginFast(string account, Action<int> callback)
    {
        myLoginTime = Time.time;

        var authInfo = new FastLoginAuthInfo();
        authInfo.Account = account;

        // A wrapper from an earlier attempt is cleared and dropped, so each attempt's reply goes
        // through a wrapper built around its own callback.
        if (myWrapper != null)
        {
            myWrapper.Clear();
            myWrapper = null;
        }

        if(myWrapper==null)
        {
            myWrapper = new CallbackWrapper((errCode) =>
            {
                if (errCode == 0)
                {
                    HandleLoginSuccess(callback);
                }
                else
                {
                    // On failure the flag is cleared before the callback runs; on success
                    // DoLoginSuccess clears it after.
                    MeManager.Instance.IsConnecting = false;
                    callback(errCode);
                }
            });
        }

        MeManager.Instance.IsConnecting = true;
        ConnectManager.Instance.DoLogin("fast", authInfo, GenerateDeviceData(), myWrapper.HandleCallback);
    }

    void HandleLoginSuccess(Action<int> callback)
    {
        float delta = Time.time - myLoginTime;
        if (delta >= myMinLoginTime)
        {
            DoLoginSuccess(callback);
        }
        else
        {
            // With the default 0.7 s and a reply after 0.2 s, success is reported 0.5 s later;
            // Time.time and WaitForSeconds both follow timeScale.
            StartCoroutine(DelayDoLoginSuccess(myMinLoginTime - delta, callback));
        }
    }

    IEnumerator DelayDoLoginSuccess(float time, Action<int> callback)
    {
        if (time > 0)
        {
            yield return new WaitForSeconds(time);
        }
        DoLoginSuccess(callback);
    }

    void DoLoginSuccess(Action<int> callback)
    {
        if (callback != null)
        {
            callback(0);
        }
        MeManager.Instance.IsConnecting = false;
    }

    DeviceData GenerateDeviceData()
    {
        return new DeviceData
        {
            DeviceId = SystemInfo.deviceUniqueIdentifier,
            DeviceModel = SystemInfo.deviceModel,
            DeviceType = SystemInfo.deviceType.ToString(),
            OperatingSystem = SystemInfo.operatingSystem,
            ProcessorType = SystemInfo.processorType,
            ProcessorCount = SystemInfo.processorCount,
            MemorySize = SystemInfo.systemMemorySize,
            GraphicsDeviceName = SystemInfo.graphicsDeviceName,
            GraphicsMemorySize = SystemInfo.graphicsMemorySize,
            GraphicsShaderLevel = SystemInfo.graphicsShaderLevel
        };
    }
}
