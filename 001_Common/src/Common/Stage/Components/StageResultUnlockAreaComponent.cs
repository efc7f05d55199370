/*
 * Unlock-area result component whose config names a single area id; it holds no runtime state and
 * only reports its opcode.
 */
using System;
using GFrameCore;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageResultUnlockAreaComponentInfo : EcComponentInfo
    {
        public int Area;
    }


    [ExplicitOpcode(OpCode)]
    [MessagePackObject]
    public class StageResultUnlockAreaComponent : StageResultComponent<StageResultUnlockAreaComponentInfo>
    {
        public new const ushort OpCode = 278;


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }
}
