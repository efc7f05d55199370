/*
 * A landing action that stores a position at key 0 and, when Run executes, sets the applied
 * entity's Transform.Position to it in one assignment.
 */
using UnityEngine;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using Common;

namespace Common
{
    [ExplicitOpcode((ushort) Opcode.ActionWorldLandComponent)]
    [MessagePackObject(false)]
    public class ActionWorldLandComponent : ActionBaseComponent
    {
        Vector3 _Pos;
        [Key(0)]
        public Vector3 Pos
        {
            get { return _Pos; }
            set { _Pos = value; Dirty(); }
        }

        public void Init(Vector3 pos)
        {
            Pos = pos;
        }

        /// <summary>
        /// Jumps straight to Pos; if Init was not called first, the default zero vector is written.
        /// </summary>
        public override void Run()
        {
            ApplyEntity.Transform.Position = Pos;
        }

        public override ushort GetOpCode()
        {
            return (ushort) Opcode.ActionWorldLandComponent;
        }
    }
}
