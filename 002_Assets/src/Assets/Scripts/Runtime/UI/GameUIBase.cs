/*
 * Base for game HUD elements. Start runs the handler at once if a game already exists and
 * subscribes to OnGameInited for later ones. The handler ignores a null game and calls Init until
 * one call finishes without throwing, then calls HandleGameUpdate on every event. Exceptions from
 * either are logged rather than thrown. Subclasses that override Start or OnDestroy must call the
 * base method to keep this behaviour.
 */
using Common;
using UnityEngine;

public class GameUIBase : MonoBehaviour
{
    protected bool myInited = false;
    protected CSLeaker __leaker;

    protected virtual void Start()
    {
        __leaker = CSLeaker.Create(this);
        if (GameRoot.Instance.myGame != null)
        {
            Instance_OnGameInited();
        }

        GameRoot.Instance.OnGameInited += Instance_OnGameInited;
    }

    protected virtual void OnDestroy()
    {
        if (GameRoot.Instance != null)
        {
            GameRoot.Instance.OnGameInited -= Instance_OnGameInited;
        }
    }

    private void Instance_OnGameInited()
    {
        if (GameRoot.Instance.myGame == null)
        {
            return;
        }
        if (!myInited)
        {
            try
            {
                Init();
                myInited = true;
            }
            catch (System.Exception e)
            {
                LogUtils.Error("exception while GameUIBase Init: " + e);
            }
        }
        try
        {
            HandleGameUpdate();
        }
        catch (System.Exception e)
        {
            LogUtils.Error("exception while GameUIBase HandleGameUpdate: " + e);
        }

    }

    protected virtual void HandleGameUpdate()
    {
    }

    protected virtual void Init()
    {
    }
}
