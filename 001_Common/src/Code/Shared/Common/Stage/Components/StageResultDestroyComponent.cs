/*
 * Stage result component with no data or config of its own; it only reports its opcode.
 */
using GFrameCore;
using MessagePack;
using UnityEngine;


namespace Common
{
    [ExplicitOpcode(OpCode)]
    [MessagePackObject]
    public class StageResultDestroyComponent : StageResultComponent
    {
        public new const ushort OpCode = 274;


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }
}
