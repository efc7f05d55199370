/*
 * Award results for a stage. StageResultAwardComponent reads a config list of
 * StageSingleAwardInfo, each a list of rule ids. StageResultAwardDynComponent instead carries one
 * item id and count as serialized runtime state.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using UnityEngine;


namespace Common
{
    [Serializable]
    public class StageSingleAwardInfo
    {
        public List<int> RuleIds = new List<int>();
    }


    [Serializable]
    public class StageResultAwardComponentInfo : EcComponentInfo
    {
        public List<StageSingleAwardInfo> AwardInfos = new List<StageSingleAwardInfo>();
    }


    [ExplicitOpcode(OpCode)]
    [MessagePackObject]
    public class StageResultAwardComponent : StageResultComponent<StageResultAwardComponentInfo>
    {
        public new const ushort OpCode = 261;


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }


    [MessagePackObject]
    public class StageResultAwardDynComponent : StageResultComponent
    {
        public new const ushort OpCode = 50293;


        int _ItemId;
        int _ItemCount;
        /// <summary>
        /// Each setter calls Dirty, so a changed item id or count counts as a state change. Keys 0
        /// and 1 fix the MessagePack field order.
        /// </summary>
        [Key(0)]
        public int ItemId { get { return _ItemId; } set { _ItemId = value; Dirty(); } }
        [Key(1)]
        public int ItemCount { get { return _ItemCount; } set { _ItemCount = value; Dirty(); } }


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }
}
