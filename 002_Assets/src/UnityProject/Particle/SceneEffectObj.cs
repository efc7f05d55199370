/*
 * Plays a playable prefab on the target during a daily window of game hours, and only while the
 * scene weather equals myWether. Start works out the window length, applies the current weather
 * and subscribes to weather changes, so SceneLightCenter.Instance must exist by then. A matching
 * weather either starts the effect for the time left in the window or waits until the window
 * opens; when the window ends the effect is destroyed and the next start is scheduled. A
 * non-matching weather destroys the effect and cancels every pending start or end.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneEffectObj : MonoBehaviour
{
    [Tooltip("效果开始时间，如果和结束时间相同则表示一直持续")]
    public float myStartTime;
    [Tooltip("效果结束时间，如果小于开始时间，则说明时间段跨越0点到第二天")]
    public float myEndTime;
    public GameObject myPlayablePrefab;
    [Tooltip("如果为空，则target就是自身")]
    public GameObject myTarget;
    public MyLightWether myWether;

    MyPlayable myPlayable;
    float myDuration = 0;

    // Use this for initialization
    void Start()
    {
        // Window length in hours: 8 to 18 gives 10, 22 to 2 crosses midnight and gives 24 - 22 + 2
        // = 4, and equal times give -1, meaning the effect never ends.
        if (myEndTime > myStartTime)
        {
            myDuration = myEndTime - myStartTime;
        }
        else if (myStartTime > myEndTime)
        {
            myDuration = 24 - myStartTime + myEndTime;
        }
        else
        {
            myDuration = -1;
        }

        Instance_OnWetherUpdate(SceneLightCenter.Instance.CurWether);
        SceneLightCenter.Instance.OnWetherUpdate += Instance_OnWetherUpdate;
    }

    private void OnDestroy()
    {
        if (SceneLightCenter.Instance != null)
        {
            SceneLightCenter.Instance.OnWetherUpdate -= Instance_OnWetherUpdate;
        }
        if (myPlayable != null)
        {
            UnityEngine.Object.Destroy(myPlayable.gameObject);
        }
    }

    void Instance_OnWetherUpdate(MyLightWether wether)
    {
        if (wether != myWether)
        {
            if (myPlayable != null)
            {
                UnityEngine.Object.Destroy(myPlayable.gameObject);
            }

            StopAllCoroutines();
            return;
        }

        float remainTime;
        if (!IsInDuration(out remainTime))
        {
            StartCoroutine(DelayStart(remainTime));
        }
        else
        {
            StartPlayable(remainTime);
        }
    }

    System.Collections.IEnumerator DelayStart(float delay)
    {
        yield return new WaitForSeconds(delay);
        StartPlayable(myDuration);
    }

    void StartPlayable(float duration)
    {
        myPlayable = MyPlayableUtility.PlayPlayable(myPlayablePrefab, gameObject, myTarget == null ? gameObject : myTarget, 1);

        if (duration > 0)
        {
            StartCoroutine(DelayEnd(duration));
        }
    }

    System.Collections.IEnumerator DelayEnd(float delay)
    {
        yield return new WaitForSeconds(delay);

        UnityEngine.Object.Destroy(myPlayable.gameObject);

        // The next start comes after the rest of the day; a 4 hour window waits 20.
        StartCoroutine(DelayStart(24 - myDuration));
    }

    //当前是否处于区间，如果处于则返回剩余时间，如果没位于则返回距离开始时间
    bool IsInDuration(out float remainTime)
    {
        if (myEndTime == myStartTime)
        {
            remainTime = -1;
            return true;
        }
        float dayTime = Common.GameTimeManager.Instance.GetDayTime();
        if (myEndTime > myStartTime)
        {
            //开始到结束在同一天
            bool inDur = dayTime >= myStartTime && dayTime <= myEndTime;
            if (inDur)
            {
                remainTime = myEndTime - dayTime;
                return inDur;
            }
            else if (dayTime < myStartTime)
            {
                remainTime = myStartTime - dayTime;
                return inDur;
            }
            else
            {
                // Already past today's window, so the wait runs to tomorrow's start: 8 to 18 at
                // hour 20 gives 12.
                remainTime = 24 - dayTime + myStartTime;
                return inDur;
            }
        }
        else
        {
            //开始到结束跨天

            bool inDur = dayTime >= myStartTime || dayTime <= myEndTime;
            if (inDur)
            {
                if (dayTime >= myStartTime)
                {
                    // Cross-midnight window 22 to 2: at 23 this leaves 24 - 23 + 2 = 3, at 1 the
                    // branch below leaves 1, and at 10 the wait to start is 12.
                    remainTime = 24 - dayTime + myEndTime;
                    return inDur;
                }
                else
                {
                    remainTime = myEndTime - dayTime;
                    return inDur;
                }
            }
            else
            {
                remainTime = myStartTime - dayTime;
                return inDur;
            }
        }
    }
}
