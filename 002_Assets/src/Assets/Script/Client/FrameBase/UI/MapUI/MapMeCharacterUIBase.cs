/*
 * Base for UI that depends on MapRoot's myMeCharacter: once that character exists, Init runs until
 * it first succeeds and HandleMeCharacterUpdate runs on every OnMeCharacterUpdated event.
 * Subclasses override those two hooks, and exceptions from them are logged with the object name
 * rather than thrown.
 */
using System;
using Common;
using UnityEngine;
using UnityEngine.EventSystems;

public class MapMeCharacterUIBase : MonoBehaviour
{
    protected bool myInited;
    protected CSLeaker __leaker;

    protected virtual void Start()
    {
        __leaker = CSLeaker.Create(this);
        // Handles a character that was set before this Start ran, since subscribing alone would
        // miss it.
        if (MapRoot.Instance.myMeCharacter != null)
        {
            Instance_OnMeCharacterUpdated();
        }
        MapRoot.Instance.OnMeCharacterUpdated += Instance_OnMeCharacterUpdated;
    }

    protected virtual void OnDestroy()
    {
        if (MapRoot.Instance != null)
        {
            MapRoot.Instance.OnMeCharacterUpdated -= Instance_OnMeCharacterUpdated;
        }
    }

    private void Instance_OnMeCharacterUpdated()
    {
        if (MapRoot.Instance.myMeCharacter == null)
        {
            return;
        }

        if (!myInited)
        {
            try
            {
                Init();
                // Set only after Init returns, so a throwing Init is retried on the next update.
                myInited = true;
            }
            catch (Exception ex)
            {
                LogUtils.Exception("exception while MapMeCharacterUIBase Init, name:" + gameObject.name, ex);
            }
        }
        
        try
        {
            HandleMeCharacterUpdate();
        }
        catch (Exception ex)
        {
            LogUtils.Exception("exception while MapMeCharacterUIBase HandleMeCharacterUpdate, name:" + gameObject.name, ex);
        }
    }

    protected virtual void HandleMeCharacterUpdate()
    {
    }

    protected virtual void Init()
    {
    }
}
