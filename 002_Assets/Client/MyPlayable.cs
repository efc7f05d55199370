/*
 * Runs one spawned effect object. Play starts a timer, scaled by mySpeed, that calls Stop; Stop
 * fires OnStop once and destroys the object either at once or after myFadeOutTime.
 * MyPlayableUtility instantiates a prefab at a chosen spot, gets or adds the component, fills in
 * source, target and speed, and calls Play immediately. So a playable with myDuration 0 has
 * already stopped and fired OnStop by the time PlayPlayable returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 一次表现（特效、时间轴）的播放：播 myDuration 秒（按 mySpeed）后停止并销毁
public class MyPlayable : MonoBehaviour
{
    public enum PlayableStatus
    {
        Playing,
        Stop,
    }

    [Tooltip("播放时长，为0则立即结束，小于0则一直播放到 Stop")]
    public float myDuration;
    [Tooltip("Stop(false) 后等这么久再销毁，留给表现淡出")]
    public float myFadeOutTime;

    public GameObject mySource { get; set; }
    public GameObject myTarget { get; set; }
    public float mySpeed { get; set; } = 1;
    public PlayableStatus myStatus { get; private set; }

    public event Action<MyPlayable> OnStop;

    public void Play()
    {
        myStatus = PlayableStatus.Playing;
        if (myDuration > 0)
        {
            // Example: myDuration 2 at mySpeed 0.5 stops after 4 seconds. WaitForSeconds counts
            // scaled game time.
            StartCoroutine(Delay(myDuration / mySpeed, () => Stop()));
        }
        else if (myDuration == 0)
        {
            Stop();
        }
    }

    public void Stop(bool immediately = true)
    {
        // Makes Stop idempotent, so the timer, a manual call and OnDestroy together fire OnStop at
        // most once.
        if (myStatus == PlayableStatus.Stop)
        {
            return;
        }
        // The status is set before OnStop is invoked, so a handler that calls Stop again returns
        // harmlessly.
        myStatus = PlayableStatus.Stop;
        OnStop?.Invoke(this);
        if (immediately || myFadeOutTime <= 0)
        {
            Destroy(gameObject);
        }
        else
        {
            StartCoroutine(Delay(myFadeOutTime, () => Destroy(gameObject)));
        }
    }

    private IEnumerator Delay(float time, Action action)
    {
        yield return new WaitForSeconds(time);
        action();
    }

    private void OnDestroy()
    {
        // Catches destruction by any other path, such as unloading the scene, so listeners still
        // get OnStop once.
        if (myStatus != PlayableStatus.Stop)
        {
            myStatus = PlayableStatus.Stop;
            OnStop?.Invoke(this);
        }
    }
}

public static class MyPlayableUtility
{
    // 伤害区域的坐标、朝向，没有 target 时用
    public const string ParamDamagePos = "DamagePos";
    public const string ParamDamageRot = "DamageRot";

    // 在 target（没有则伤害区域，再没有则 source）处播放
    public static MyPlayable PlayPlayable(GameObject prefab, GameObject source, GameObject target = null, float speed = 1, MySkill skill = null, Dictionary<string, object> param = null)
    {
        // With no target, the source's transform is the fallback. A damage position or rotation in
        // param overrides it only when target is null and the stored value has the right type.
        Transform at = (target != null ? target : source).transform;
        Vector3 position = at.position;
        Quaternion rotation = at.rotation;
        if (target == null && param != null)
        {
            if (param.TryGetValue(ParamDamagePos, out object pos) && pos is Vector3 damagePos)
            {
                position = damagePos;
            }
            if (param.TryGetValue(ParamDamageRot, out object rot) && rot is Quaternion damageRot)
            {
                rotation = damageRot;
            }
        }
        return Play(prefab, source, target, position, rotation, speed);
    }

    // 在 position 处播放
    public static MyPlayable PlayPlayable(GameObject prefab, GameObject source, Vector3 position)
    {
        // This overload has no target, uses speed 1, and faces the way the source does.
        return Play(prefab, source, null, position, source.transform.rotation, 1);
    }

    private static MyPlayable Play(GameObject prefab, GameObject source, GameObject target, Vector3 position, Quaternion rotation, float speed)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab, position, rotation);
        MyPlayable playable = UIUtils.GetOrAddComponent<MyPlayable>(go.transform);
        playable.mySource = source;
        playable.myTarget = target;
        playable.mySpeed = speed;
        playable.Play();
        return playable;
    }
}
