/*
 * Base for stage result components: the non-generic class is an empty marker, and the generic
 * subclass exposes the config cast to T, caching it after the first successful cast.
 */
using MessagePack;
using GFrameCore;
using Newtonsoft.Json;


namespace Common
{
    [NoOpcode()]
    [MessagePackObject]
    public class StageResultComponent : EcComponent
    {
    }


    public class StageResultComponent<T> : StageResultComponent where T : EcComponentInfo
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
                    _TypedInfo = _Info as T;
                }

                return _TypedInfo;
            }
        }
    }
}
