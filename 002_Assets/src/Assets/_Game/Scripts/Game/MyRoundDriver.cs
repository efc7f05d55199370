/*
 * Relays the logic component's OnRoundUpdate through its own public OnRoundUpdate delegate. It
 * subscribes in InitImpl and unsubscribes on destroy if the component is still set.
 */
using Common;
using System;
using UnityEngine;

public class MyRoundDriver : MyComponent<RoundDriverComponent>
{
    protected override void InitImpl(bool newEntity)
    {
        Component.OnRoundUpdate += Component_OnRoundUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if(Component != null)
        {
            Component.OnRoundUpdate -= Component_OnRoundUpdate;
        }
    }

    private void Component_OnRoundUpdate()
    {
        if(OnRoundUpdate != null)
        {
            OnRoundUpdate();
        }
    }

    public Action OnRoundUpdate;
}
