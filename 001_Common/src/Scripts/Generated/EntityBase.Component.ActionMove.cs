/*
 * Moves an entity along a polyline at constant speed, deriving its position and facing from the
 * time elapsed since StartTime rather than storing progress. Awake builds the cumulative segment
 * lengths once from Path, so Path has to be set before Awake. Run writes the computed position and
 * rotation to the applied entity on each call, and End places the entity at a given Vector3w or at
 * the computed point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using PBLib;
using UnityEngine;

namespace Common
{
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.ActionPathMoveComponent)]
    public class ActionPathMoveComponent : ActionBaseComponent, IPosAction, IRotAction
    {
        /// <summary>
        /// Each assignment goes through its property, so each one marks the component dirty;
        /// StartTime is not set here.
        /// </summary>
        public void Init(List<Vector3> path, float speed, int moveMask, float endAngle, bool userMove)
        {
            Path = path;
            Speed = speed;
            MoveMask = moveMask;
            EndAngle = endAngle;
            UserMove = userMove;
        }

        /// <summary>
        /// -1 means no final facing: CalcRot only applies EndAngle when it is zero or more.
        /// </summary>
        private float _EndAngle = -1; // 结束时面相角度
        private List<Vector3> _Path;
        private float _Speed;
        private long _StartTime;
        private int _MoveMask;
        private bool _UserMove;
        [Key(0)]
        public List<Vector3> Path
        {
            get => _Path;
            set
            {
                _Path = value;
                Dirty();
            }
        }
        [Key(1)]
        public float Speed
        {
            get => _Speed;
            set
            {
                _Speed = value;
                Dirty();
            }
        }
        [Key(2)]
        public long StartTime
        {
            get => _StartTime;
            set
            {
                _StartTime = value;
                Dirty();
            }
        }

        [Key(3)]
        public int MoveMask
        {
            get => _MoveMask;
            set
            {
                _MoveMask = value;
                Dirty();
            }
        }
        /// <summary>
        /// 结束时面相角度
        /// </summary>
        [Key(4)]
        public float EndAngle
        {
            get => _EndAngle;
            set
            {
                _EndAngle = value;
                Dirty();
            }
        }
        /// <summary>
        /// 是否是玩家自己移动
        /// </summary>
        [Key(5)]
        public bool UserMove
        {
            get => _UserMove;
            set
            {
                _UserMove = value;
                Dirty();
            }
        }
        
        /// <summary>
        /// Cumulative distance from Path[0] to each point: for points (0,0,0), (3,0,4), (3,0,10) it
        /// is [0, 5, 11]. Not serialized, so it is rebuilt in Awake.
        /// </summary>
        private List<float> LengthList;

        public override void Awake()
        {
            base.Awake();
            CalcLengthList();
        }

        public override void Run()
        {
            Action.ApplyEntity.Transform.Position = CalcPos();
            Action.ApplyEntity.Transform.Rotation = CalcRot();
        }

        public override void End(MySerializable userData)
        {
            EndImpl();

            if (Action.ApplyEntity == null)
            {
                return;
            }

            if (Action.ApplyEntity.Transform == null)
            {
                LogUtils.Error("ActionNavMoveComponent Transform not exist:" + Action.ApplyId + " entityClassId:" + Action.ApplyEntity.ClassId);
                return;
            }

            // A Vector3w payload replaces the path position with the caller's final spot; any
            // other payload, including null, uses the point reached at the current time.
            if (userData is Vector3w v)
            {
                Action.ApplyEntity.Transform.Position = v.Vec;
            }
            else
            {
                Action.ApplyEntity.Transform.Position = CalcPos();
            }

            Action.ApplyEntity.Transform.Rotation = CalcRot();
        }

        /// <summary>
        /// Returns the index of the last point passed. Speed 2 and time 3 give 6 against [0, 5,
        /// 11]: 6 &gt; 5 and 6 &lt;= 11, so the index is 1. Beyond the total length it returns the
        /// last point's index, and a negative time means the time elapsed since StartTime.
        /// </summary>
        public int CalcPathIndex(float time = -1)
        {
            if (time < 0)
            {
                time = TimeManager.Instance.CalcTimeElapsed(StartTime);
            }
            float passLen = Speed * time;
            for (int i = 1; i < LengthList.Count; i++)
            {
                if (passLen <= LengthList[i])
                {
                    return i - 1;
                }
            }

            return Path.Count - 1;
        }
        

        public Vector3 CalcPos()
        {
            float passTime = TimeManager.Instance.CalcTimeElapsed(StartTime);
            int index = CalcPathIndex(passTime);
            float passLen = Speed * passTime;
            // The last point has no next point to lerp toward. A passLen of 0 returns Path[0],
            // which also avoids a zero denominator when the first two points coincide.
            if (index == Path.Count - 1 || passLen == 0)
            {
                return Path[index];
            }
            // Fraction of the current segment covered: passLen 6 on [0, 5, 11] gives (6-5)/(11-5)
            // = 1/6, so the result lies one sixth of the way from (3,0,4) to (3,0,10), at (3,0,5).
            float scale = (passLen - LengthList[index]) / (LengthList[index + 1] - LengthList[index]);
            return Vector3.Lerp(Path[index], Path[index + 1], scale);
        }

        public Quaternion CalcRot()
        {
            float passTime = TimeManager.Instance.CalcTimeElapsed(StartTime);
            int index = CalcPathIndex(passTime);
            // Once the last point is reached, a set EndAngle gives a yaw of that many degrees
            // around the up axis.
            if (EndAngle >= 0 && index == Path.Count - 1)
            {
                return Quaternion.AngleAxis(EndAngle, Vector3.up);
            }
            // A path with fewer than two points has no direction, so the entity keeps its current
            // rotation.
            if (Path.Count < 2)
            {
                return Action.ApplyEntity.Transform.Rotation;
            }
            // At the end the index is Path.Count-1, and clamping it makes the entity keep facing
            // along the last segment.
            index = Math.Min(Path.Count - 2, index);
            var dir = Path[index + 1] - Path[index];
            // Dropping the vertical part keeps the facing in the horizontal plane, so the entity
            // does not tilt on slopes.
            dir.y = 0;
            return Quaternion.LookRotation(dir);
        }

        private void CalcLengthList()
        {
            // Built only once, so a Path assigned after Awake does not update the lengths.
            if (LengthList != null)
            {
                return;
            }

            LengthList = new List<float>(Path.Count);
            float passLen = 0;
            LengthList.Add(passLen);
            for (int i = 1; i < Path.Count; i++)
            {
                passLen += Vector3.Magnitude(Path[i] - Path[i - 1]);
                LengthList.Add(passLen);
            }
        }
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.ActionPathMoveComponent;
        }
        private void EndImpl()
        {
        }
    }
}
