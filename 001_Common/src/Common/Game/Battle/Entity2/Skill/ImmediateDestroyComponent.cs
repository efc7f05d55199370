/*
 * Marker component with no data or behaviour of its own here, identified by its opcode 252.
 */
using GFrameCore;
namespace Common
{
    [ExplicitOpcode(252)]
    [MessagePack.MessagePackObject]
    public class ImmediateDestroyComponent : EcComponent
    {
        public override ushort GetOpCode()
        {
            return 252;
        }
    }
}
