/*
 * Defines the ground contract for position sampling and path finding, plus a generic subclass that
 * exposes typed config. The non-generic base throws for both operations, so each concrete ground
 * type has to override them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [MessagePackObject(false)]
    [NoOpcode]
    public class GroundComponent : EcComponent
    {
        public virtual Vector3 SamplePos(Vector3 sourcePos)
        {
            throw new Exception("GroundComponent SamplePos not implemented");
        }

        public virtual List<Vector3> CalcPath(Vector3 sourcePos, Vector3 targetPos, bool fixTargetPos = true)
        {
            throw new Exception("GroundComponent CalcPath not implemented");
        }
    }

    [Serializable]
    [MessagePackObject(false)]
    public class GroundComponent<T> : GroundComponent where T : EcComponentInfo
    {
        /// <summary>
        /// Cached after the first successful cast of _Info to T. While _Info is null or of another
        /// type, the getter returns null and tries the cast again on the next read.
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
