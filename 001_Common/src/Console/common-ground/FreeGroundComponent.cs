/*
 * A ground with no navigation constraint: every position is accepted as it is, and every path is a
 * straight segment.
 */
using System.Collections.Generic;
using UnityEngine;
using GFrameCore;
using MessagePack;

namespace Common
{
    [ExplicitOpcode((ushort) Opcode.FreeGroundComponent)]
    [MessagePackObject(false)]
    public class FreeGroundComponent : GroundComponent<EcComponentInfo>
    {
        public override Vector3 SamplePos(Vector3 sourcePos)
        {
            return sourcePos;
        }

        /// <summary>
        /// Returns exactly two points, source then target; for example, (0,0,0) to (5,0,3) gives
        /// [(0,0,0),(5,0,3)]. fixTargetPos has no effect here.
        /// </summary>
        public override List<Vector3> CalcPath(Vector3 sourcePos, Vector3 targetPos, bool fixTargetPos = true)
        {
            List<Vector3> posList = new List<Vector3>();
            posList.Add(sourcePos);
            posList.Add(targetPos);
            return posList;
        }
        
        public override ushort GetOpCode()
        {
            return (ushort) Opcode.FreeGroundComponent;
        }
    }
}
