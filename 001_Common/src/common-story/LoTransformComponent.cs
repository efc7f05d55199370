/*
 * A level-object component whose config stores a position, rotation and scale; it holds no runtime
 * state.
 */
using System;
using UnityEngine;
using MessagePack;
using GFrameCore;

namespace Common
{
    [Serializable]
    public class LoTransformComponentInfo : EcComponentInfo
    {
        public Vector3 Position;
        public Quaternion Rotation;
        /// <summary>
        /// Has no initializer, so an unset scale is the zero vector, not Vector3.one.
        /// </summary>
        public Vector3 Scale;
    }

    [ExplicitOpcode((ushort) Opcode.LoTransformComponent)]
    [MessagePackObject(false)]
    public class LoTransformComponent : LoBaseComponent<LoTransformComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return (ushort) Opcode.LoTransformComponent;
        }
    }
}
