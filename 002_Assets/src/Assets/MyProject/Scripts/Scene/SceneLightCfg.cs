/*
 * Base types for per-day-time lighting settings and the per-weather sets holding them.
 * SceneLightCfg tags settings with a MyLightDayTime and blends two through a virtual _Lerp whose
 * base returns null. SceneLightCfgDay<T> keeps a list of one settings type, finds entries by day
 * time and blends a pair.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SceneLightCfg
{
    public MyLightDayTime myDayTime;

    public static SceneLightCfg Lerp(SceneLightCfg l, SceneLightCfg r, float t)
    {
        return l._Lerp(r, t);
    }

    public virtual SceneLightCfg _Lerp(SceneLightCfg r, float t)
    {
        return null;
    }
}

[Serializable]
public class SceneLightCfgDay
{
    public MyLightWether myWether;

    public virtual SceneLightCfg CalcLightCfg(MyLightDayTime from, MyLightDayTime to, float t)
    {
        return null;
    }

    public virtual SceneLightCfg Find(MyLightDayTime time)
    {
        return null;
    }

    public virtual SceneLightCfg CreateCfg(MyLightDayTime dayTime)
    {
        return null;
    }
}

[Serializable]
public class SceneLightCfgDay<T> : SceneLightCfgDay
    where T : SceneLightCfg, new()
{
    public List<T> myCfgList = new List<T>();

    public override SceneLightCfg CalcLightCfg(MyLightDayTime from, MyLightDayTime to, float t)
    {
        var fromCfg = Find(from);
        var toCfg = Find(to);
        // Find returns null for a missing day time and Lerp calls _Lerp on its first argument, so
        // both ends need an entry.
        return SceneLightCfg.Lerp(fromCfg, toCfg, t) as T;
    }

    public override SceneLightCfg Find(MyLightDayTime time)
    {
        for (int i = 0; i < myCfgList.Count; i++)
        {
            var cfg = myCfgList[i];
            if (cfg.myDayTime == time)
            {
                return cfg;
            }
        }
        return null;
    }

    public override SceneLightCfg CreateCfg(MyLightDayTime dayTime)
    {
        T cfg = new T();
        cfg.myDayTime = dayTime;
        // Entries are appended without checking for an existing one; Find returns the first match,
        // so a duplicate is never found.
        myCfgList.Add(cfg);
        return cfg;
    }
}
