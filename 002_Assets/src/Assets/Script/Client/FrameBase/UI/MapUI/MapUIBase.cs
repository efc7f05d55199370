/*
 * Base for UI that depends on MapRoot's myMap: once a map exists, Init runs until it first
 * succeeds and HandleMapUpdate runs on every OnMapInited event. Subclasses override those hooks,
 * and exceptions from them are logged with the object name and the map container's ClassId and Id
 * rather than thrown.
 */
using System;
using Common;
using UnityEngine;
using UnityEngine.EventSystems;

public class MapUIBase:MonoBehaviour
{
    protected bool myInited;

    protected CSLeaker __leaker;

    protected virtual void Start()
    {
        __leaker = CSLeaker.Create(this);
        // The direct call handles a map set before this Start, which the event would not report
        // again.
        if (MapRoot.Instance.myMap != null)
        {
            Instance_OnMapInited();
        }
        MapRoot.Instance.OnMapInited += Instance_OnMapInited;
    }

    protected virtual void OnDestroy()
    {
        if (MapRoot.Instance != null)
        {
            MapRoot.Instance.OnMapInited -= Instance_OnMapInited;
        }
    }

    private void Instance_OnMapInited()
    {
        if (MapRoot.Instance.myMap == null)
        {
            return;
        }

        if (!myInited)
        {
            try
            {
                Init();
                // Set only after Init returns, so a throwing Init is retried on the next event.
                myInited = true;
            }
            catch (Exception ex)
            {
                LogUtils.Exception(string.Format("exception while MapUIBase Init, name:{0} classId:{1} id:{2}", gameObject.name, MapRoot.Instance.myMap.myContainer.ClassId, MapRoot.Instance.myMap.myContainer.Id), ex);
            }
        }

        try
        {
            HandleMapUpdate();
        }
        catch (Exception ex)
        {
            LogUtils.Exception(string.Format("exception while MapUIBase HandleMapUpdate, name:{0} classId:{1} id:{2}", gameObject.name, MapRoot.Instance.myMap.myContainer.ClassId, MapRoot.Instance.myMap.myContainer.Id), ex);
        }
    }

    protected virtual void HandleMapUpdate()
    {
    }

    protected virtual void Init()
    {
    }
}
