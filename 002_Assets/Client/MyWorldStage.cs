/*
 * Client views for world-stage entities, each pairing an EC component type with its info type.
 * MyWorldStage adds inspector settings for touching and for per-state UI. It also re-raises the
 * component's state change as its own event.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

// 大地图上的关卡物件
public class MyWorldStage : MyComponent<WorldStageComponent, WorldStageComponentInfo>
{
    // 每个状态的界面配置，按 State 下标
    [Serializable]
    public class StageStateCfg
    {
        [Tooltip("点击时弹出的窗口名，空则直接执行状态的行为")]
        public string myUIName;
    }

    public string myIcon;
    [Tooltip("飞行时可点")]
    public bool myFlyStage;
    [Tooltip("落地时可点")]
    public bool myLandStage;
    public bool myCanTouch = true;
    public int myTouchPriority;
    public bool myShowTouchEffect = true;
    public GameObject myTouchPlayablePrefab;
    public List<StageStateCfg> myStateCfgs = new List<StageStateCfg>();

    public event Action<MyWorldStage> OnStateUpdate;

    protected override void InitImpl(bool newEntity)
    {
        // Subscribed in InitImpl, when Component is available, and removed in OnDestroy.
        Component.OnStateUpdate += Component_OnStateUpdate;
    }

    protected override void OnDestroy()
    {
        // Guarded so destruction before init does not touch a null component.
        if (Component != null)
        {
            Component.OnStateUpdate -= Component_OnStateUpdate;
        }
    }

    private void Component_OnStateUpdate(WorldStageComponent component)
    {
        OnStateUpdate?.Invoke(this);
    }

    public StageStateCfg GetCurStateCfg()
    {
        int state = Component.State;
        // Example: State 1 with two configs returns the second; State 2, or a negative state,
        // returns null.
        return state >= 0 && state < myStateCfgs.Count ? myStateCfgs[state] : null;
    }

    public StageStateInfo GetCurStateInfo()
    {
        return Component.GetCurStateInfo();
    }
}

/// <summary>
/// No members of its own; the generic base supplies the pairing that MyComponentTypeManager maps.
/// </summary>
public class MyStageBehBattle : MyComponent<StageBehBattleComponent, StageBehBattleComponentInfo>
{
}

public class MyStageBehStage : MyComponent<StageBehStageComponent, StageBehStageComponentInfo>
{
}

public class MyStageBehTouch : MyComponent<StageBehTouchComponent>
{
}

public class MyAreaAgent : MyComponent<AreaAgentComponent, AreaAgentComponentInfo>
{
}

public class MyWorld : MyComponent<WorldComponent, WorldComponentInfo>
{
}
