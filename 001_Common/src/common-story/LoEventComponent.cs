/*
 * The base for level-object events: the non-generic class serializes a Fired flag at key 0 and has
 * its own opcode, and the generic subclass adds a typed Info view of _Info.
 */
using UnityEngine;
using MessagePack;
using Newtonsoft.Json;
using GFrameCore;

namespace Common
{
    [ExplicitOpcode((ushort) Opcode.LoEventComponent)]
    [MessagePackObject(false)]
    public class LoEventComponent : EcComponent
    {
        bool _Fired;
        [Key(0)]
        public bool Fired
        {
            get { return _Fired; }
            // Calls Dirty on every assignment, including one that leaves the value unchanged.
            set { _Fired = value; Dirty(); }
        }

        public override ushort GetOpCode()
        {
            return (ushort) Opcode.LoEventComponent;
        }
    }

    [MessagePackObject(false)]
    public class LoEventComponent<T> : LoEventComponent where T : EcComponentInfo
    {
        T _TypedInfo;
        [IgnoreMember, JsonIgnore]
        public T Info
        {
            get
            {
                // Cached once the cast succeeds; the getter returns null and tries again while
                // _Info is not a T.
                if (_TypedInfo == null)
                {
                    _TypedInfo = _Info as T;
                }
                return _TypedInfo;
            }
        }
    }
}
