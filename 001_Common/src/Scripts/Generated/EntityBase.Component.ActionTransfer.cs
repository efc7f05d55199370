/*
 * Holds a target position and a final facing angle for a transfer action, with a turn duration
 * that defaults to 0.15. Setting Pos or EndAngle marks the component dirty; End runs the empty
 * EndImpl and makes no other change.
 */
using System;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using PBLib;
using UnityEngine;

namespace Common
{
    [MessagePackObject]
    [ExplicitOpcode((ushort)Opcode.ActionTransferComponent)]
    public class ActionTransferComponent : ActionBaseComponent
    {
        private float _EndAngle = -1; // 结束时面相角度
        private float _TurnTime = 0.15f;
        private Vector3 _Pos;
        /// <summary>
        /// 位置
        /// </summary>
        [Key(0)]
        public Vector3 Pos
        {
            get => _Pos;
            set
            {
                _Pos = value;
                Dirty();
            }
        }
        /// <summary>
        /// 结束时面相角度
        /// </summary>
        [Key(1)]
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
        /// 转面时间
        /// </summary>
        [Key(2)]
        public float TurnTime
        {
            get => _TurnTime;
            // Unlike the other setters, this one does not call Dirty.
            set => _TurnTime = value;
        }

        /// <summary>
        /// Leaves TurnTime at its current value.
        /// </summary>
        public void Init(Vector3 pos, float endAngle)
        {
            Pos = pos;
            EndAngle = endAngle;
        }
        public override void End(MySerializable userData)
        {
            EndImpl();
        }
        public override UInt16 GetOpCode()
        {
            return (ushort)Opcode.ActionTransferComponent;
        }
        private void EndImpl()
        {
        }
    }
}
