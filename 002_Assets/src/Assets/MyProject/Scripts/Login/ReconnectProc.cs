/*
 * Reacts to ConnectManager's disconnect event by showing a blocking reconnect message, resetting
 * the local player and retrying the connection. Link, disconnect and connect-failed errors are
 * retried until myMaxReconnectTimes attempts have been made in total; any other non-zero code, or
 * running out of attempts, clears the connecting flag and logs out, while success closes the
 * message.
 */
using System.Collections;
using UnityEngine;

public class ReconnectProc : MonoBehaviour
{
    public int myMaxReconnectTimes = 4;
    public float myReconnectDuration = 3;

    float myReconnectStartTime;
    int myReconnectTimes;

    public void Start()
    {
        // Subscribed in Start and removed in OnDestroy, which skips the removal when
        // ConnectManager.Instance is null.
        ConnectManager.Instance.OnPlayerDisconnect += Instance_OnPlayerDisconnect;
    }

    private void OnDestroy()
    {
        if (ConnectManager.Instance != null)
        {
            ConnectManager.Instance.OnPlayerDisconnect -= Instance_OnPlayerDisconnect;
        }
    }

    void Instance_OnPlayerDisconnect()
    {
        Common.LogUtils.Info("ReconnectProc Player lost connection");

        MessageDialog.PopupBlock(LanguageManager.Instance.GetText("msg_reconnect"));

        MeManager.Instance.ResetPlayer();
        MeManager.Instance.IsConnecting = true;

        // Each disconnect restarts the count, so a later drop gets the full set of attempts.
        myReconnectTimes = 0;
        ReconnectOnce();
    }

    void ReconnectOnce()
    {
        myReconnectStartTime = Time.time;
        ++myReconnectTimes;

        ConnectManager.Instance.DoReconnect((errCode) =>
        {
            if (errCode == Common.ErrCode.PLAYER_LINK_ERROR || errCode == Common.ErrCode.ErrDisconnected || errCode == Common.ErrCode.ErrConnectFailed)
            {
                Common.LogUtils.Info("ReconnectProc link error, retry...");
                if (myReconnectTimes >= myMaxReconnectTimes)
                {
                    Common.LogUtils.Info("ReconnectProc reconnect failed, retry time over limit.");
                    ReconnectFailed();
                }
                else
                {
                    float wait = Time.time - myReconnectStartTime;
                    // Attempts start at least myReconnectDuration apart: with the default 3 s and
                    // a failure reported after 1.2 s the next attempt waits 1.8 s; a slower
                    // failure still waits 0.1 s.
                    StartCoroutine(DelayReconnectOnce(Mathf.Max(0.1f, myReconnectDuration - wait)));
                }
            }
            else if (errCode != 0)
            {
                Common.LogUtils.Info(string.Format("ReconnectProc reconnect failed, errCode:{0}", errCode));
                ReconnectFailed();
            }
            else
            {
                ReconnectSuccess();
            }
        });
    }

    void ReconnectSuccess()
    {
        Common.LogUtils.Info("ReconnectProc reconnect success.");

        MeManager.Instance.IsConnecting = false;
        MessageDialog.CloseBlock();
    }

    void ReconnectFailed()
    {
        MeManager.Instance.IsConnecting = false;
        MeManager.Instance.Logout();
    }

    IEnumerator DelayReconnectOnce(float time)
    {
        yield return new WaitForSeconds(time);
        ReconnectOnce();
    }
}
