/*
 * Drives an entity's visible movement and turning. A proxy object spawned from myMoveObjPrefab may
 * carry a NavMeshAgent and is moved first. The visible myTransform then follows the proxy, pulled
 * toward it by at most half the frame's step. Move splits a path into straight segments, and
 * Update advances each by speed times time elapsed since a start pushed back by the delay from
 * startTime, moving on at each arrival until Stop. Run animation speed and facing change
 * alongside, either at once or smoothly in coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.AI;

//可进行移动的组件
public class MoveAgent : MonoBehaviour
{
    //------------------------生成的表现元素 begin----------------
    public MyTransform myTransform;

    public AnimationController myAnimationController;

    //移动方向的箭头 prefab
    public GameObject myMoveObjPrefab;

    /// <summary>
    /// Proxy created in Start. DoMove moves it, while SetMoveStartPos and TryFixOnNav place it
    /// directly.
    /// </summary>
    private GameObject _myMoveObj;
    public GameObject myMoveObj
    {
        get
        {
            return _myMoveObj;
        }
    }

    //------------------------生成的表现元素 end----------------
    //---------------------------------------------------------

    private NavMeshAgent myNavAgent;
    /// <summary>
    /// Largest share of the frame's step by which the visible position may be pulled toward the
    /// proxy.
    /// </summary>
    public float myFixFactor
    {
        get
        {
            return 0.5f;
        }
    }

    /// <summary>
    /// TryFixPos snaps the visible position to a segment's start when it is farther away than this.
    /// </summary>
    public float myImmediaFixDist = 1f;

    /// <summary>
    /// Extra time added once per segment by CalcMoveTime; -1 means it has not been computed yet.
    /// </summary>
    private float myMoveAdditiveTime;
    private float myMoveStartTime;

    private Vector3 myPreviousPos;
    private Vector3 myDeviation;

    private Quaternion myPreRotation;
    private Quaternion myTargetRotation;
    private Coroutine myRotateCoro;

    private Vector3 myDir; //移动方向
    private float myMoveDist; //总的移动距离
    private float mySpeed; //移动速度

    /// <summary>
    /// Chunk length used when DoMove splits a long step for the nav agent.
    /// </summary>
    public float mySplitMoveDist = 2f;

    /// <summary>
    /// In degrees per second. It is above the 3000 limit in Turn, so a non-positive turn speed
    /// turns instantly.
    /// </summary>
    public float myDefTurnSpeed = 10000f; //转向速度
    private float myTurnSpeed;

    private bool myTurning { get; set; }
    public bool myMoving { get; set; }

    private int myMoveMask;

    public bool myMoveEnable = true;

    private float myPreRunAnimSpd;
    private float myTargetRunAnimSpd;
    private Coroutine myRunAnimCoro;
    public event Action<float> OnSetRunAnim;
    public event Action OnStopRunAnim;

    private MyFreeGround myFreeGround;

    private void Awake()
    {
        if (myTransform == null)
        {
            myTransform = GetComponent<MyTransform>();
        }

        if (myAnimationController == null)
        {
            myAnimationController = GetComponent<AnimationController>();
        }
    }

    protected CSLeaker __leaker;
    private void Start()
    {
        __leaker = CSLeaker.Create(this);
        //------------------------生成的表现元素 begin----------------

        InstanceMoveObj();

        //------------------------生成的表现元素 end----------------

    }

    /// <summary>
    /// The proxy starts at the visible pose. Without a MyFreeGround on the map, its agent is
    /// switched off and myNavAgent stays null, so DoMove moves the proxy transform directly. With a
    /// ground, the agent takes its current mask, is put onto the nav mesh, and follows later mask
    /// changes.
    /// </summary>
    public void InstanceMoveObj()
    {
        if (myMoveObjPrefab != null)
        {
            _myMoveObj = GameObject.Instantiate(myMoveObjPrefab, myTransform.Position, myTransform.Rotation);
            if (MapRoot.Instance != null)
            {
                myFreeGround = MapRoot.Instance.myMap.GetComponent<MyFreeGround>();
                var agent = _myMoveObj.GetComponent<NavMeshAgent>();
                if (myFreeGround == null && agent != null)
                {
                    agent.enabled = false;
                }
                else if (myFreeGround != null && agent != null)
                {
                    myNavAgent = agent;
                    FreeGround_OnMoveMaskUpdate(myFreeGround.MoveMask);
                    TryFixOnNav();

                    myFreeGround.OnMoveMaskUpdate += FreeGround_OnMoveMaskUpdate;
                }
            }
        }
    }

    //------------------------生成的表现元素 begin----------------
    private void OnDestroy()
    {
        if (_myMoveObj != null)
        {
            GameObject.Destroy(_myMoveObj);
        }

        if (myFreeGround != null)
        {
            myFreeGround.OnMoveMaskUpdate -= FreeGround_OnMoveMaskUpdate;
        }
    }
    //------------------------生成的表现元素 end----------------

    private void FreeGround_OnMoveMaskUpdate(int mask)
    {
        if (myNavAgent != null)
        {
            myNavAgent.areaMask = mask;
        }
    }

    /// <summary>
    /// The agent is switched off while the proxy is placed and back on afterward, so it starts from
    /// the new position.
    /// </summary>
    public void SetMoveStartPos(Vector3 pos)
    {
        if (_myMoveObj == null)
        {
            return;
        }
        if (myNavAgent != null)
        {
            myNavAgent.enabled = false;
        }
        _myMoveObj.transform.position = pos;
        if (myNavAgent != null)
        {
            myNavAgent.enabled = true;
        }
    }

    public Vector3 GetMoveCurrentPos()
    {
        return _myMoveObj.transform.position;
    }

    /// <summary>
    /// The path needs at least two points, and each neighbouring pair is one segment. This call
    /// starts the first segment, and Update starts the rest.
    /// </summary>
    public void Move(List<Vector3> path, float speed, long startTime, float turnSpeed = -1f, int moveMask = -1)
    {
        myPath = path;
        myPathIndex = 0;
        myMoving = true;

        Move(path[0], path[1], speed, startTime, turnSpeed, moveMask);
    }

    private void Move(Vector3 startPos, Vector3 endPos, float speed, long startTime, float turnSpeed = -1f, int moveMask = -1)
    {
        Vector3 dir = endPos - startPos;
        float dist = dir.magnitude;
        dir = dir.normalized;
        Move(startPos, dir, dist, speed, startTime, turnSpeed, moveMask);

    }

    private List<Vector3> myPath;
    private int myPathIndex;
    /// <summary>
    /// Order matters: the proxy is placed before the nav fix, and the timing is reset before Update
    /// reads it.
    /// </summary>
    private void Move(Vector3 startPos, Vector3 dir, float dist, float speed, long startTime, float turnSpeed = -1f, int moveMask = -1)
    {
        SetMoveStartPos(startPos);

        TryFixOnNav();
        //做时间偏移，在手机性能差的时候，让客户端表现的移动速度接近服务端
        float timeElapsed = Common.TimeManager.Instance.CalcTimeElapsed(startTime);
        // For example, if 0.1 s has passed since startTime, the segment counts as started 0.1 s
        // ago, and the first frame already covers that distance.
        myMoveStartTime = Time.time - timeElapsed;
        myMoveAdditiveTime = -1f;

        myDir = dir;
        myMoveDist = dist;
        mySpeed = speed;
        myTurnSpeed = turnSpeed;
        // The segment's mask replaces the one set by the ground's mask event; the default -1 opens
        // every area.
        myMoveMask = moveMask;
        if (myNavAgent != null)
        {
            myNavAgent.areaMask = myMoveMask;
        }

        Turn(dir, turnSpeed);

        SetRunAnim(speed);

        TryFixPos(startPos);

        // myPreviousPos holds an offset from the segment start, so it restarts at zero for each
        // segment.
        myPreviousPos = Vector3.zero;
        myDeviation = Vector3.zero;
    }

    public void RestoreMoveAnim()
    {
        if (!myMoving)
        {
            return;
        }
        SetRunAnim(mySpeed);
    }

    public void TryFixPos(Vector3 startPos)
    {
        if ((startPos - myTransform.Position).magnitude > myImmediaFixDist)
        {
            myTransform.Position = startPos;
        }
    }

    public void Stop(Vector3? pos = null)
    {
        if (!myMoving)
        {
            return;
        }

        myMoving = false;
        if (pos != null)
        {
            myTransform.Position = (Vector3)pos;
        }
        StopRunAnim();
        StopTurn();

        OnStop?.Invoke(this.gameObject);
    }

    public void ResetRotation()
    {
        if (!myMoving)
        {
            return;
        }

        StopTurn();
        Turn(myDir, -1f);
    }

    public event Action<GameObject> OnStop;

    void Update()
    {
        if (!myMoving)
        {
            return;
        }

        float moveDist;
        Vector3 currentPos;
        bool arrive = CalcPos(myMoveDist, out currentPos, out moveDist);

        //计算本帧位移量
        Vector3 dir = currentPos - myPreviousPos;
        myPreviousPos = currentPos;
        DoMove(dir);

        if (arrive)
        {
            // A path has Count-1 segments. With 3 points, segments start at index 0 and 1, and
            // arriving at the end of index 1 calls Stop.
            myPathIndex++;
            if (myPathIndex < myPath.Count - 1)
            {
                Move(myPath[myPathIndex], myPath[myPathIndex + 1], mySpeed, TimeManager.Instance.GetTime(), myTurnSpeed, myMoveMask);
            }
            else
            {
                Stop();
            }
        }
    }

    /// <summary>
    /// The additive term is fixed on a segment's first frame so that frame covers at least one
    /// deltaTime. For example, with time 0 and deltaTime 0.033 it adds 0.033; if the start lies 0.1
    /// s back it adds 0.
    /// </summary>
    private float CalcMoveTime()
    {

        float time = Time.time - myMoveStartTime;

        if (myMoveAdditiveTime < 0)
        {
            myMoveAdditiveTime = Mathf.Max(0f, Time.deltaTime - time);
        }

        time += myMoveAdditiveTime;

        return time;
    }

    /// <summary>
    /// A speed of zero or less reports arrival at once. Otherwise arrival comes when speed times
    /// time reaches maxDist, which clamps the distance.
    /// </summary>
    private bool CalcPos(float maxDist, out Vector3 pos, out float moveDist)
    {
        bool arrive = true;
        if (mySpeed > 0)
        {
            arrive = false;
        }
        float moveTime = CalcMoveTime();
        moveDist = mySpeed * moveTime;
        if (moveDist >= maxDist)
        {
            moveDist = maxDist;
            arrive = true;
        }
        // pos is an offset along myDir from the segment start, not a world position.
        pos = moveDist * myDir;
        return arrive;
    }

    public void DoMove(Vector3 dir, bool onGround = true, bool allowSplit = true)
    {
        Vector3 actMoveDir = Vector3.zero;
        float dist = dir.magnitude;
        if (myNavAgent != null)
        {
            // For example, 5 units with mySplitMoveDist 2 give two 2-unit calls and one 1-unit
            // call, all with splitting turned off.
            if (allowSplit && dist > 2f)
            {
                //移动距离超过2m，必须拆分为多段调用navmesh.move，否则会移动失败
                var dirNormal = dir.normalized;
                int count = (int)(dist / mySplitMoveDist);
                float remain = dist % mySplitMoveDist;
                for (int i = 0; i < count; i++)
                {
                    DoMove(dirNormal * mySplitMoveDist, onGround, false);
                }
                DoMove(dirNormal * remain, onGround, false);

                //navagent组件对象静态不移动动态移动都是调用Move接口，navagent类型不适合动作
                //因此通过transform操作移动则缺少动态防移动出静态范围的判断
                //因此高速的速度下拆分位移调用navagent移动相当于弥补动态防移动出静态范围的判断
                return;
            }

            if (onGround)
            {
                dir.y = 0;
            }
            // With the agent disabled nothing moves, neither the proxy nor the visible transform.
            if (!myNavAgent.enabled)
            {
                return;
            }
            var posPrev = _myMoveObj.transform.position;
            // actMoveDir is what the agent really moved, which can be shorter than asked when the
            // nav mesh blocks it.
            myNavAgent.Move(dir);
            actMoveDir = _myMoveObj.transform.position - posPrev;
        }
        else
        {
            _myMoveObj.transform.position += dir;
            actMoveDir = dir;
        }

        // offset is the gap between the proxy and where the visible position would be after the
        // same step. Within half the step, the visible position snaps to the proxy. Beyond that,
        // it gets the step plus half the step toward the proxy, so a 1-unit step with a 2-unit gap
        // adds 0.5.
        Vector3 offset = _myMoveObj.transform.position - (myTransform.Position + actMoveDir);
        if (offset.magnitude <= dist * myFixFactor)
        {
            myTransform.Position = _myMoveObj.transform.position;
        }
        else
        {
            myTransform.Position = this.transform.position + actMoveDir + offset.normalized * dist * myFixFactor;
        }
    }

    /// <summary>
    /// With a previous speed of 3, a new speed of 5 is applied at once, while 3.05 starts a 0.5 s
    /// blend. OnSetRunAnim is raised once on either path.
    /// </summary>
    public void SetRunAnim(float spd)
    {
        //最开始设置的速度（<0.1就行
        if (myPreRunAnimSpd == 0f || Mathf.Abs(myPreRunAnimSpd - spd) > 0.1f)
        {
            if (myRunAnimCoro != null)
            {
                StopCoroutine(myRunAnimCoro);
            }
            myAnimationController.Run(spd);
            myPreRunAnimSpd = spd;
            OnSetRunAnim?.Invoke(spd);
            return;
        }
        //后续不是第一次设置速度的情况下，则变更了速度协程开始平滑更改
        else if (Mathf.Abs(spd - myTargetRunAnimSpd) > 0.00001f)
        {
            if (myRunAnimCoro != null)
            {
                StopCoroutine(myRunAnimCoro);
            }
            myRunAnimCoro = StartCoroutine(DoSetRunAnim(myPreRunAnimSpd, spd));
        }
        OnSetRunAnim?.Invoke(spd);
    }

    /// <summary>
    /// The do-while runs at least one frame, and Mathf.Lerp clamps factors above 1 to the target
    /// speed. The target is cleared at the end.
    /// </summary>
    private IEnumerator DoSetRunAnim(float startSpd, float spd, float time = 0.5f)
    {
        myTargetRunAnimSpd = spd;
        float timeElapsed = 0f;
        do
        {
            timeElapsed += Time.deltaTime;

            float factor = (timeElapsed / time);

            var curSpd = Mathf.Lerp(startSpd, spd, factor);
            myAnimationController.RunUpdateSpeed(curSpd);
            myPreRunAnimSpd = curSpd;

            yield return 0;
        }
        while (timeElapsed < time);

        myTargetRunAnimSpd = 0f;
        myRunAnimCoro = null;
    }

    /// <summary>
    /// Zeroing both speeds makes the next SetRunAnim apply its speed at once.
    /// </summary>
    public void StopRunAnim()
    {
        if (myRunAnimCoro != null)
        {
            StopCoroutine(myRunAnimCoro);
        }
        myTargetRunAnimSpd = 0f;
        myPreRunAnimSpd = 0f;
        myAnimationController.RunEnd();
        OnStopRunAnim?.Invoke();
    }

    public void SetRotation(Quaternion quat)
    {
        StopTurn();
        myTransform.Rotation = quat;
    }

    public void StopTurn()
    {
        if (myRotateCoro != null)
        {
            StopCoroutine(myRotateCoro);
        }
        myTurning = false;
    }

    /// <summary>
    /// Ignores near-zero directions and flattens the rest to the horizontal before turning.
    /// </summary>
    public void Turn(Vector3 dir, float turnSpeed)
    {
        if (dir.sqrMagnitude < 0.001f)
        {
            return;
        }

        dir.y = 0f;
        dir.Normalize();
        Turn(Quaternion.LookRotation(dir), turnSpeed);
    }

    //返回值为耗时
    public float Turn(Quaternion rot, float turnSpeed)
    {

        StopTurn();

        if (turnSpeed <= 0f)
        {
            turnSpeed = myDefTurnSpeed;
        }

        float angle = Quaternion.Angle(rot, myTransform.Rotation);
        if (turnSpeed > 3000f || angle < 0.1f)
        {
            //物理可以做到瞬移
            SetRotation(rot);
            return 0f;
        }
        myRotateCoro = StartCoroutine(DoTurn(rot, angle, turnSpeed));

        return angle / turnSpeed;
    }

    private IEnumerator DoTurn(Quaternion rot, float angle, float turnSpeed)
    {
        if (turnSpeed <= 0)
        {
            turnSpeed = 1f;
        }
        myTurning = true;
        myPreRotation = myTransform.Rotation;
        myTargetRotation = rot;
        {
            // The sign of the cross product's y picks the turning side. For near-opposite facings
            // (y near 0, angle at least 175°) the side is fixed to -1.
            Vector3 normal = Vector3.Cross(myTargetRotation * Vector3.forward, myPreRotation * Vector3.forward);
            float y = normal.y;
            if (normal.y > -0.00001f && normal.y < 0.00001f)
            {
                y = 0f;
            }

            float sign;
            if (y == 0f && angle >= 175f)
            {
                sign = -1f;
            }
            else if (y > 0f)
            {
                sign = -1f;
            }
            else
            {
                sign = 1f;
            }
            float time = 0f;
            while (true)
            {
                time += Time.deltaTime;
                float step = time * turnSpeed;
                if (step >= angle)
                {
                    step = angle;
                }

                // Applied as a yaw on the starting rotation, so only the y axis turns; the step is
                // clamped so the last frame lands on the angle.
                myTransform.Rotation = myPreRotation * Quaternion.Euler(0, sign * step, 0);

                if (step >= angle)
                {
                    break;
                }

                yield return 0;
            }
        }
        myTurning = false;
        myRotateCoro = null;
    }

    /// <summary>
    /// While a turn is running, callers get the final facing rather than the in-between rotation.
    /// </summary>
    public Quaternion GetCharacterRotation()
    {
        if (!myTurning)
        {
            return myTransform.Rotation;
        }
        else
        {
            return myTargetRotation;
        }
    }

    /// <summary>
    /// Ignored while the object is inactive. Enabling an agent that is off the nav mesh also
    /// toggles it again one frame later through DelayReEnableNav.
    /// </summary>
    public void SetMoveEnable(bool enable)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }

        myMoveEnable = enable;

        if (myNavAgent != null)
        {
            myNavAgent.enabled = enable;
            if (enable && !myNavAgent.isOnNavMesh)
            {
                StartCoroutine(DelayReEnableNav());
            }
            if (enable)
            {
                TryFixOnNav();
            }
        }
    }

    /// <summary>
    /// Acts only on an enabled agent that is off the nav mesh. It moves both the visible position
    /// and the proxy to the nearest sampled nav point, disabling the agent meanwhile; if sampling
    /// fails, only the agent is toggled.
    /// </summary>
    public void TryFixOnNav()
    {
        if (myNavAgent == null || myFreeGround == null)
        {
            return;
        }
        if (!myNavAgent.isActiveAndEnabled)
        {
            return;
        }

        if (myNavAgent.isOnNavMesh)
        {
            return;
        }

        myNavAgent.enabled = false;
        if (myFreeGround.NavSamplePosition(myTransform.Position, out var navPos, myNavAgent.areaMask, -1f))
        {
            myTransform.Position = navPos;
            myMoveObj.transform.position = navPos;
        }
        myNavAgent.enabled = true;
    }

    //规避Warning，引擎内部使用关闭的状态绑定，再启用的话日志会报if (agentLink.isActiveAndEnabled)警告
    private IEnumerator DelayReEnableNav()
    {
        yield return 0;
        if (!myNavAgent.enabled)
        {
            yield break;
        }
        myNavAgent.enabled = false;
        myNavAgent.enabled = true;
    }

    public bool GetMoveEnable()
    {
        return myMoveEnable;
    }

    /// <summary>
    /// Without a nav agent these return fixed sizes of 0.15 and 1.
    /// </summary>
    public float GetMoveRadius()
    {
        if (myNavAgent != null)
        {
            return myNavAgent.radius;
        }
        return 0.15f;
    }

    public float GetMoveHeight()
    {
        if (myNavAgent != null)
        {
            return myNavAgent.height;
        }
        return 1f;
    }
}
