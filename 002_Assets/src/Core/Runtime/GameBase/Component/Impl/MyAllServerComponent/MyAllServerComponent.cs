/*
 * Server-side component wrappers: two are empty, and MyActionGridMove plays a grid path. It
 * converts the component's grid path to world points and picks the speed that covers the total
 * length in the component's move time. It then hands the path to the entity's MoveAgent, and on
 * removal it stops the agent at the last point.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyImmediateDestroy : MyComponent<ImmediateDestroyComponent>
{
}

public class MyTimeToLive : MyComponent<TimeToLiveComponent>
{
}

public class MyActionGridMove : MyActionBase<ActionGridMoveComponent>
{
    private MoveAgent myMoveAgent;
    private List<Vector3> myPath;
    float mySpeed;
    void Start()
    {
        float dist = 0;
        var path = new List<Vector3>(Component.Path.Count);
        myPath = path;
        for (int i = 0; i < Component.Path.Count; i++)
        {
            path.Add(myApplyEntity.myGridTransform.GridToPosition(Component.Path[i]));
            if (i != 0)
            {
                dist += Vector3.Distance(path[i], path[i - 1]);
            }
        }

        // For example, segments of 1 and 2 units with a move time of 1.5 give speed 2.
        mySpeed = dist / Component.CalcMoveTime();

        myMoveAgent = myApplyEntity.GetComponent<MoveAgent>();
        myMoveAgent.Move(path, mySpeed, TimeManager.Instance.GetTime(), -1);
    }

    private void OnRemove()
    {
        myMoveAgent.Stop(myPath[myPath.Count - 1]);
    }
}
