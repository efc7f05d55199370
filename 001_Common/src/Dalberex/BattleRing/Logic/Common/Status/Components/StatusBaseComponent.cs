/*
 * Base for status sub-components. Awake caches the entity's StatusComponent in Status, which
 * subclasses read in Run, Start and End. The generic form exposes the config as a typed Info, cast
 * from _Info on first use.
 */
using MessagePack;
using Newtonsoft.Json;
using GFrameCore;

namespace Common
{
    [ExplicitOpcode((ushort)Opcode.StatusBaseComponent)]
    [MessagePackObject]
    [JsonObject(MemberSerialization.OptOut)]
    public class StatusBaseComponent : EcComponent
    {
        [IgnoreMember, JsonIgnore]
        public StatusComponent Status;

        public override void Awake()
        {
            Status = this.GetComponent<StatusComponent>();
        }

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.StatusBaseComponent;
        }
    }

    [MessagePackObject]
    [JsonObject(MemberSerialization.OptOut)]
    public class StatusBaseComponent<T> : StatusBaseComponent where T : EcComponentInfo
    {
        private T _TypedInfo;
        [IgnoreMember, JsonIgnore]
        public T Info
        {
            get
            {
                // A failed cast yields null and is retried on every access.
                if (_TypedInfo == null)
                {
                    _TypedInfo = _Info as T;
                }
                return _TypedInfo;
            }
        }
    }
}
