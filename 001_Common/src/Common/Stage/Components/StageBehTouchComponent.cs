/*
 * Touch behaviour component with no config or state of its own; it only reports its opcode.
 */
using GFrameCore;
using MessagePack;

namespace Common
{
    [ExplicitOpcode(OpCode)]
    [MessagePackObject]
    public class StageBehTouchComponent : EcComponent
    {
        public new const ushort OpCode = 262;


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }
}
