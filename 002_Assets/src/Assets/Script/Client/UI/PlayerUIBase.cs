/*
 * Base for UI tied to MeManager's main player: Start runs the update at once if a player exists
 * and listens for later OnPlayerUpdate events. Each update runs Init until it succeeds once, then
 * HandlePlayerUpdate, and exceptions from either are logged, not rethrown.
 */
using System;
using Common;
using UnityEngine;

public class PlayerUIBase : MonoBehaviour
{
    protected bool myInited;
    protected CSLeaker __leaker;

    protected virtual void Start()
    {
        __leaker = CSLeaker.Create(this);
        // The direct call covers a player set before Start, which the listener alone would miss.
        if (MeManager.MainPlayer != null)
        {
            Instance_OnPlayerUpdate();
        }

        if (MeManager.Instance != null)
        {
            MeManager.Instance.OnPlayerUpdate.AddListener(Instance_OnPlayerUpdate);
        }
    }

    protected virtual void OnDestroy()
    {
        if (MeManager.Instance != null)
        {
            MeManager.Instance.OnPlayerUpdate.RemoveListener(Instance_OnPlayerUpdate);
        }
    }

    private void Instance_OnPlayerUpdate()
    {
        if (MeManager.MainPlayer == null)
        {
            return;
        }

        if (!myInited)
        {
            try
            {
                Init();
                // Set after Init, so a failed Init is retried on the next update.
                myInited = true;
            }
            catch (Exception ex)
            {
                LogUtils.Error("exception while PlayerUIBase Init: " + ex);
            }
        }

        try
        {
            HandlePlayerUpdate();
        }
        catch (Exception ex)
        {
            LogUtils.Error("exception while PlayerUIBase HandlePlayerUpdate: " + ex);
        }
    }

    protected virtual void HandlePlayerUpdate()
    {
    }

    protected virtual void Init()
    {
    }
}
