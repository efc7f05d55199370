/*
 * Award-spawn result component whose config holds a list of StageSingleAwardInfo, each a list of
 * rule ids. It adds no runtime state and reads the config through the typed Info.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using UnityEngine;


namespace Common
{
    [Serializable]
    public class StageResultAwardSpawnComponentInfo : EcComponentInfo
    {
        public List<StageSingleAwardInfo> AwardInfos = new List<StageSingleAwardInfo>();
    }


    [MessagePackObject]
    public class StageResultAwardSpawnComponent : StageResultComponent<StageResultAwardSpawnComponentInfo>
    {
        public new const ushort OpCode = 1827;


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }
}
