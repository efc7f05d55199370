/*
 * The base for level-object behaviors. Unlike LoBaseComponent, the non-generic class has its own
 * opcode, and the generic subclass adds a typed Info view that each concrete behavior pairs with
 * its own config type.
 */
using UnityEngine;
using Newtonsoft.Json;
using MessagePack;
using GFrameCore;

namespace Common
{
    [MessagePackObject(false)]
    [ExplicitOpcode((ushort) Opcode.LoBehaviourComponent)]
    public class LoBehaviourComponent : EcComponent
    {
        public override ushort GetOpCode()
        {
            return (ushort) Opcode.LoBehaviourComponent;
        }
    }

    [MessagePackObject(false)]
    public class LoBehaviourComponent<T> : LoBehaviourComponent where T : EcComponentInfo
    {
        /// <summary>
        /// Cached after the first successful cast of _Info. It is null, and checked again on the
        /// next read, while _Info is not a T.
        /// </summary>
        T _TypedInfo;
        [IgnoreMember, JsonIgnore]
        public T Info
        {
            get
            {
                if (_TypedInfo == null)
                {
                    _TypedInfo = _Info as T;
                }
                return _TypedInfo;
            }
        }
    }
}
