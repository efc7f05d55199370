/*
 * Same pattern as GameUIBase, keyed on the controlled character. Start runs the handler
 * immediately if GameRoot has one and subscribes to OnMeCharacterUpdated. The handler returns
 * while the character is null, runs Init until one call completes, then runs
 * HandleMeCharacterUpdate on each event, logging exceptions from either.
 */
using Common;
using UnityEngine;

public class MeCharacterUIBase : MonoBehaviour
{
    protected bool myInited = false;
    protected CSLeaker __leaker;

    protected virtual void Start()
    {
        __leaker = CSLeaker.Create(this);
        if (GameRoot.Instance.myMeCharacter != null)
        {
            Instance_OnMeCharacterUpdated();
        }

        GameRoot.Instance.OnMeCharacterUpdated += Instance_OnMeCharacterUpdated;
    }

    protected virtual void OnDestroy()
    {
        if (GameRoot.Instance != null)
        {
            GameRoot.Instance.OnMeCharacterUpdated -= Instance_OnMeCharacterUpdated;
        }
    }

    private void Instance_OnMeCharacterUpdated()
    {
        if (GameRoot.Instance.myMeCharacter == null)
        {
            return;
        }
        if (!myInited)
        {
            try
            {
                Init();
                // Set only after Init returns, so an Init that throws is retried on the next
                // update.
                myInited = true;
            }
            catch (System.Exception e)
            {
                LogUtils.Error("exception while MeCharacterUIBase Init: " + e);
            }
        }
        try
        {
            HandleMeCharacterUpdate();
        }
        catch (System.Exception e)
        {
            LogUtils.Error("exception while MeCharacterUIBase HandleMeCharacterUpdate: " + e);
        }

    }

    protected virtual void HandleMeCharacterUpdate()
    {
    }

    protected virtual void Init()
    {
    }
}
