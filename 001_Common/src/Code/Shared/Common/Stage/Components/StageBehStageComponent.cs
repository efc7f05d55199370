/*
 * Stage behaviour component whose config holds a list of stage ids; it keeps no runtime state and
 * only reports its opcode.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [Serializable]
    public class StageBehStageComponentInfo : EcComponentInfo
    {
        public List<int> StageIdList;
    }


    [ExplicitOpcode(OpCode)]
    [MessagePackObject]
    public class StageBehStageComponent : EcComponent<StageBehStageComponentInfo>
    {
        public new const ushort OpCode = 293;


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }
}
