/*
 * A ground backed by a line navigation mesh chosen by the config's NavId, fetched from
 * LineNavigationManager on each call.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class LineGroundComponentInfo : EcComponentInfo
    {
        public int NavId;
    }

    [ExplicitOpcode((ushort) Opcode.LineGroundComponent)]
    [MessagePackObject(false)]
    public class LineGroundComponent : GroundComponent<LineGroundComponentInfo>
    {
        /// <summary>
        /// Falls back to the input position when no mesh is registered for NavId; otherwise it
        /// returns the sampled point.
        /// </summary>
        public override Vector3 SamplePos(Vector3 sourcePos)
        {
            LNMesh mesh = LineNavigationManager.Instance.GetMesh(Info.NavId);
            if (mesh == null) return sourcePos;
            var sample = LineNavgation.SamplePosition(mesh, sourcePos);
            return sample.Pos;
        }

        /// <summary>
        /// Unlike SamplePos, a missing mesh yields null rather than a fallback, so callers must
        /// handle a null path. fixTargetPos is passed straight through.
        /// </summary>
        public override List<Vector3> CalcPath(Vector3 sourcePos, Vector3 targetPos, bool fixTargetPos = true)
        {
            LNMesh mesh = LineNavigationManager.Instance.GetMesh(Info.NavId);
            if (mesh == null) return null;
            return LineNavgation.CalcPath(mesh, sourcePos, targetPos, fixTargetPos);
        }
        
        public override ushort GetOpCode()
        {
            return (ushort) Opcode.LineGroundComponent;
        }
    }
}
