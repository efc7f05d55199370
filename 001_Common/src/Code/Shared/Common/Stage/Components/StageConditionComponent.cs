/*
 * Base for stage conditions. The non-generic class answers Check with false, so only an overriding
 * subclass can pass, and the generic subclass adds a typed view of the config.
 */
using MessagePack;
using Newtonsoft.Json;
using GFrameCore;

namespace Common
{
    [NoOpcode()]
    [MessagePackObject]
    public class StageConditionComponent : EcComponent
    {
        public virtual bool Check(EcEntity character, int index)
        {
            return false;
        }
    }


    public class StageConditionComponent<T> : StageConditionComponent where T : EcComponentInfo
    {
        /// <summary>
        /// Helper, avoid assigning same target type every time.
        /// </summary>
        T _TypedInfo;
        [IgnoreMember, JsonIgnore]
        public T Info
        {
            get
            {
                if (_TypedInfo == null)
                {
                    // A failed cast leaves the cache null, so the cast is tried again on the next
                    // read.
                    _TypedInfo = _Info as T;
                }

                return _TypedInfo;
            }
        }
    }
}
