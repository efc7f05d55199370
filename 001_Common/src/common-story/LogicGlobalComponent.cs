/*
 * A stateless marker component whose only member returns its opcode.
 */
using MessagePack;
using GFrameCore;

namespace Common
{
    [ExplicitOpcode((ushort) Opcode.LogicGlobalComponent)]
    [MessagePackObject(false)]
    public class LogicGlobalComponent : EcComponent
    {
        public override ushort GetOpCode()
        {
            return (ushort) Opcode.LogicGlobalComponent;
        }
    }
}
