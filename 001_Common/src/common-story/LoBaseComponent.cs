/*
 * The base for level-object components: the non-generic class carries NoOpcode, and the generic
 * one adds a typed Info view of _Info.
 */
using UnityEngine;
using MessagePack;
using Newtonsoft.Json;
using GFrameCore;


namespace Common
{
    [MessagePackObject(false)]
    [NoOpcode]
    public class LoBaseComponent : EcComponent
    {
        
    }

    [MessagePackObject(false)]
    public class LoBaseComponent<T> : LoBaseComponent where T : EcComponentInfo
    {
        /// <summary>
        /// Cached after the first successful cast. The getter returns null, and tries the cast
        /// again, while _Info is not a T.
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
