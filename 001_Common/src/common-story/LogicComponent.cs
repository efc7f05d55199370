/*
 * A marker component with no state; it only reports its own opcode.
 */
using MessagePack;
using GFrameCore;

namespace Common
{
    [ExplicitOpcode((ushort) Opcode.LogicComponent)]
    [MessagePackObject(false)]
    public class LogicComponent : EcComponent
    {
        public override ushort GetOpCode()
        {
            return (ushort) Opcode.LogicComponent;
        }
    }
}
