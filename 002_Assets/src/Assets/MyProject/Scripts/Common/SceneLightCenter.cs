/*
 * Drives scene lighting from the game clock and the current weather. A throttled Update reads the
 * hour from GameTimeManager and passes it to LoadLight, which picks the two MyLightDayTime values
 * bracketing that hour, shapes the fraction between them with a curve and raises OnLightUpdate
 * together with the weather blend. SwitchWether starts a timed blend to a new weather and raises
 * OnWetherUpdate at once; Update advances that blend and shortens its interval until it completes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneLightCenter : MonoBehaviour
{
    public static SceneLightCenter Instance;

    [Tooltip("正常情况下每隔多久更新一次光照")]
    public float myUpdateInterval = 0.5f;
    [Tooltip("天气变化期间每隔多久更新一次光照")]
    public float myWetherFadeUpdateInterval = 0.05f;

    [Tooltip("深夜到凌晨光线切换曲线")]
    public AnimationCurve myMidNightToMorningCurve = new AnimationCurve(
        new Keyframe(0, 0), new Keyframe(1, 1));

    [Tooltip("凌晨到中午光线切换曲线")]
    public AnimationCurve myMorningToMidDayCurve = new AnimationCurve(
        new Keyframe(0, 0), new Keyframe(1, 1));

    [Tooltip("中午到傍晚光线切换曲线")]
    public AnimationCurve myMidDayToDuskCurve = new AnimationCurve(
        new Keyframe(0, 0), new Keyframe(1, 1));

    [Tooltip("傍晚到深夜光线切换曲线")]
    public AnimationCurve myDuskToMidNightCurve = new AnimationCurve(
        new Keyframe(0, 0), new Keyframe(1, 1));


    [Tooltip("默认切换天气的过渡时间")]
    public float myDefWehterFadeTime = 3;
    [Tooltip("切换天气的融合曲线")]
    public AnimationCurve myWetherSwitchCurve = new AnimationCurve(
        new Keyframe(0, 0), new Keyframe(1, 1));

    MyLightWether myWetherFrom;
    MyLightWether myWetherTo;
    float myWetherT = 1;
    float myWehterFadeTime;

    public float CurDayTime { get; set; }

    public MyLightWether CurWether { get; set; }

    List<MyLightDayTime> _myDayTimeList;
    /// <summary>
    /// Enum values in ascending order (Enum.GetValues sorts them), cached in play mode but rebuilt
    /// on every access outside it.
    /// </summary>
    List<MyLightDayTime> myDayTimeList
    {
        get
        {
            if (_myDayTimeList == null || !Application.isPlaying)
            {
                Array myDayTimeArr = Enum.GetValues(typeof(MyLightDayTime));
                _myDayTimeList = new List<MyLightDayTime>(myDayTimeArr.Length);
                foreach (MyLightDayTime item in myDayTimeArr)
                {
                    _myDayTimeList.Add(item);
                }
            }
            return _myDayTimeList;
        }
    }

    public delegate void LightUpdateDel(MyLightDayTime dayTimeFrom, MyLightDayTime dayTimeTo, float dayTimeT,
        MyLightWether wetherFrom, MyLightWether wetherTo, float wetherT);
    public event LightUpdateDel OnLightUpdate;

    public delegate void WetherUpdateDel(MyLightWether wether);
    public event WetherUpdateDel OnWetherUpdate;

    float myLastUpdateTime;

    // Use this for initialization
    void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
    }
    // Update is called once per frame
    void Update()
    {
        float updateInterval = myUpdateInterval;
        // While a blend runs, progress grows by real elapsed time over the fade length: a 3 second
        // fade at 60 fps adds about 0.0056 per frame; a fade length of 0 or less ends the blend at
        // once.
        if (myWetherT < 1)
        {
            if (myWehterFadeTime > 0)
            {
                myWetherT += Time.unscaledDeltaTime / myWehterFadeTime;
            }
            else
            {
                myWetherT = 1;
            }
            updateInterval = myWetherFadeUpdateInterval;
        }


        // Uses realtimeSinceStartup, so the throttle ignores Time.timeScale; with the defaults
        // light is recomputed every 0.5 s, or every 0.05 s during a blend.
        if (Time.realtimeSinceStartup - myLastUpdateTime < updateInterval)
        {
            return;
        }
        myLastUpdateTime = Time.realtimeSinceStartup;


        CurDayTime = Common.GameTimeManager.Instance.GetDayTime();
        LoadLight(CurDayTime, myWetherFrom, myWetherTo, myWetherT);
    }

    public void SetDayTime(float dayTime)
    {
        // Wraps to within a day, so 26 becomes 2; the next throttled Update replaces it with
        // GameTimeManager's hour.
        CurDayTime = dayTime % 24;
    }

    public void SwitchWether(MyLightWether wether, float fadeTime = -1)
    {
        // The blend starts from CurWether, which during an unfinished blend is already the
        // previous target.
        myWetherFrom = CurWether;
        myWetherTo = wether;
        myWehterFadeTime = fadeTime < 0 ? myDefWehterFadeTime : fadeTime;
        myWetherT = 0;
        CurWether = wether;
        if (OnWetherUpdate != null)
        {
            OnWetherUpdate(CurWether);
        }
    }

    public void LoadLight(float dayTime, MyLightWether wetherFrom, MyLightWether wetherTo, float wetherT)
    {
        if (Application.isPlaying)
        {
            if (OnLightUpdate == null)
            {
                return;
            }
        }

        MyLightDayTime dayFrom = MyLightDayTime.MidNight;
        MyLightDayTime dayTo = MyLightDayTime.MidNight;
        float dayT = 0;

        bool found = false;
        // Finds the first day-time value above dayTime and blends from the one before it. If the
        // values are 0, 6, 12 and 18 as the curve notes give, dayTime 15 yields MidDay to Dusk
        // with dayT 3/6 = 0.5. The first enum value must not exceed dayTime, since a hit at index
        // 0 would read index -1.
        for (int i = 0; i < myDayTimeList.Count; i++)
        {
            int curTimeV = (int)myDayTimeList[i];
            if (dayTime >= curTimeV)
            {
                continue;
            }

            dayFrom = myDayTimeList[i - 1];
            dayTo = myDayTimeList[i];
            int fromTimeV = (int)dayFrom;
            dayT = (dayTime - fromTimeV) / (curTimeV - fromTimeV);
            found = true;
            break;
        }

        // Past the last value the span wraps to the first at hour 24: dayTime 20 gives Dusk to
        // MidNight with dayT 2/6 ≈ 0.33.
        if (!found)
        {
            dayFrom = myDayTimeList[(myDayTimeList.Count) - 1];
            dayTo = myDayTimeList[0];
            int fromTimeV = (int)dayFrom;
            dayT = (dayTime - fromTimeV) / (24 - fromTimeV);
        }

        // The curve for the span's start reshapes the linear fraction; an unknown value logs an
        // error and keeps it linear.
        var timeCurve = GetTimeCurve(dayFrom);
        if (timeCurve != null)
        {
            dayT = timeCurve.Evaluate(dayT);
        }

        if (myWetherSwitchCurve != null)
        {
            wetherT = myWetherSwitchCurve.Evaluate(wetherT);
        }

        OnLightUpdate(dayFrom, dayTo, dayT, wetherFrom, wetherTo, wetherT);
    }

    AnimationCurve GetTimeCurve(MyLightDayTime dayTime)
    {
        switch (dayTime)
        {
            case MyLightDayTime.MidNight: //00:00-6:00
                return myMidNightToMorningCurve;
            case MyLightDayTime.Morning: //6:00-12:00
                return myMorningToMidDayCurve;
            case MyLightDayTime.MidDay:  //12:00-18:00
                return myMidDayToDuskCurve;
            case MyLightDayTime.Dusk:    //18:00-24:00
                return myDuskToMidNightCurve;
            default:
                Common.LogUtils.Error(string.Format("MyLightDayTime not supported:{0}", dayTime));
                break;
        }
        return null;
    }


}
