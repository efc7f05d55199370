/*
 * Moves the main player's character over navmesh ground. MoveMask holds bit 0 plus one bit per
 * unlocked area, and is rebuilt at init and on every unlock reported by MyAreaAgent. TryMove
 * starts the local move at once, but sends OperPlayerMapMove at most once per
 * SendMoveRequestInterval, always with the latest path. Stop sends a stop operation, cancels any
 * pending move send and halts the local MoveAgent. A double click lands a flying character on
 * nearby navmesh. NavSamplePosition and NavRaycast query the navmesh with MoveMask unless given a
 * mask.
 */
using System.Collections;
using System.Collections.Generic;

using Common;

using UnityEngine;
using UnityEngine.AI;

public class MyFreeGround : MyComponent<Common.FreeGroundComponent>
{
    private const int DefMoveMask = 1; // area0

    private MyAreaAgent myAreaAgent;
    private float myPreSendTime;
    private Coroutine mySendMoveRequestCoro;
    private List<Vector3> mySendMovePath;

    /// <summary>
    /// Stays at -1 (all bits) until InitImpl first rebuilds it.
    /// </summary>
    public int MoveMask = -1;

    private const float SendMoveRequestInterval = 0.3f;

    public event System.Action<int> OnMoveMaskUpdate;

    protected override void InitImpl(bool newEntity)
    {
        myAreaAgent = GetComponent<MyAreaAgent>();
        myAreaAgent.Component.OnAreaUnlock += Component_OnAreaUnlock;

        UpdateMoveMask();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (myAreaAgent != null)
        {
            myAreaAgent.Component.OnAreaUnlock -= Component_OnAreaUnlock;
        }
    }

    private void Component_OnAreaUnlock(int area)
    {
        UpdateMoveMask();
    }

    private void UpdateMoveMask()
    {
        var oldMask = MoveMask;
        MoveMask = DefMoveMask;
        // Index 0 is skipped because DefMoveMask already covers it. For example, with areas 1 and
        // 3 unlocked, the mask is bit 0 plus the bits NavMesh.GetAreaFromName gives for area1 and
        // area3.
        for (int i = 1; i < myAreaAgent.Info.AreaInfos.Count; i++)
        {
            if (!myAreaAgent.Component.IsAreaUnlocked(i))
            {
                continue;
            }

            var mask = 1 << NavMesh.GetAreaFromName(string.Format("area{0}", i));
            MoveMask |= mask;
        }

        // Listeners are told only when the mask actually changes.
        if (oldMask != MoveMask)
        {
            OnMoveMaskUpdate?.Invoke(MoveMask);
        }
    }

    public void TryMove(Vector3 pos)
    {
        if (MapRoot.Instance.myMeCharacter == null)
        {
            return;
        }

        if (!MapRoot.Instance.myMeCharacter.GetComponent<MyActionAgent>().Component.CanStart(ActionType.Move))
        {
            return;
        }

        // Each call replaces the path with the current position and the new target, so a delayed
        // send carries the newest target.
        mySendMovePath = new List<Vector3>
        {
            MapRoot.Instance.myMeCharacter.transform.position,
            pos
        };

        // For example, a call 0.1 s after the last send schedules one 0.2 s later. Further calls
        // while that coroutine is pending only replace mySendMovePath.
        if (mySendMoveRequestCoro == null)
        {
            float deltaTime = Time.time - myPreSendTime;
            if (deltaTime < SendMoveRequestInterval)
            {
                mySendMoveRequestCoro = StartCoroutine(DelaySendMoveMsg(SendMoveRequestInterval - deltaTime));
            }
            else
            {
                DoSendMoveMsg();
            }
        }

        // The local move runs on every call, whatever the throttle decided.
        MapRoot.Instance.myMeCharacter.myMoveAgent.Move(mySendMovePath, Const.WorldMoveSpeed, TimeManager.Instance.GetTime(), -1, MoveMask);
    }

    private IEnumerator DelaySendMoveMsg(float delay)
    {
        yield return new WaitForSeconds(delay);

        // Cleared before sending, so the next TryMove can schedule again.
        mySendMoveRequestCoro = null;
        DoSendMoveMsg();
    }

    private void DoSendMoveMsg()
    {
        OperPlayerMapMove.DoOperation(MeManager.Instance.CurrentMapId, mySendMovePath, MoveMask);
        myPreSendTime = Time.time;
    }

    public void Stop()
    {
        OperPlayerMapStop.DoOperation(MeManager.Instance.CurrentMapId, MapRoot.Instance.myMeCharacter.transform.position);
        // Cancelling the pending coroutine keeps a delayed move from being sent after this stop.
        if (mySendMoveRequestCoro != null)
        {
            StopCoroutine(mySendMoveRequestCoro);
            mySendMoveRequestCoro = null;
        }

        MapRoot.Instance.myMeCharacter.myMoveAgent.Stop();
    }

    private void OnClick(Vector3 clickPos)
    {
    }

    private void OnDbClick(Vector3 clickPos)
    {
        if (MapRoot.Instance.myMeCharacter == null)
        {
            return;
        }

        var actionAgent = MapRoot.Instance.myMeCharacter.GetComponent<MyActionAgent>();
        // Landing needs the character to have a WorldFly action and to be able to start WorldLand.
        if (!actionAgent.Component.HasActionType(Common.ActionType.WorldFly) || !actionAgent.Component.CanStart(ActionType.WorldLand))
        {
            return;
        }

        // The click is converted into myEntitySlot's local space, and that local point is both
        // sampled and sent.
        var localClickPos = myEntity.myContainer.myEntitySlot.transform.InverseTransformPoint(clickPos);
        // Mask -1 means MoveMask, and the radius is 1, so clicks farther than 1 unit from unlocked
        // navmesh are ignored.
        if (!NavSamplePosition(localClickPos, out localClickPos, -1, 1f))
        {
            return;
        }

        OperPlayerWorldLand.DoOperation(MeManager.Instance.CurrentMapId, localClickPos);
    }

    public bool NavSamplePosition(Vector3 sourcePos, out Vector3 pos, int mask = -1, float maxDist = -1f)
    {
        if (mask < 0)
        {
            mask = MoveMask;
        }

        // A non-negative maxDist samples once at that radius. On failure, pos is the source
        // position unchanged.
        if (maxDist >= 0)
        {
            NavMeshHit hit;
            if (NavMesh.SamplePosition(sourcePos, out hit, maxDist, mask))
            {
                pos = hit.position;
                return true;
            }

            pos = sourcePos;
            return false;
        }
        else
        {
            // With no radius given, the search widens through radii 1, 4 and 16, then tries
            // float.MaxValue.
            float predictDist = 1f;
            float scaler = 4f;
            int loop = 3;
            for (int i = 0; i < loop; i++)
            {
                NavMeshHit hit;
                if (NavMesh.SamplePosition(sourcePos, out hit, predictDist, mask))
                {
                    pos = hit.position;
                    return true;
                }

                predictDist *= scaler;
            }

            NavMeshHit hit1;
            if (NavMesh.SamplePosition(sourcePos, out hit1, float.MaxValue, mask))
            {
                pos = hit1.position;
                return true;
            }

            pos = sourcePos;
            return false;
        }
    }

    public Vector3 NavRaycast(Vector3 sourcePos, Vector3 targetPos, int mask = -1)
    {
        if (mask < 0)
        {
            mask = MoveMask;
        }

        NavMeshHit hit;
        // NavMesh.Raycast returns true when something blocks the line, giving the blocking point.
        // Otherwise the straight line reaches targetPos.
        if (NavMesh.Raycast(sourcePos, targetPos, out hit, mask))
        {
            return hit.position;
        }
        else
        {
            return targetPos;
        }
    }
}
