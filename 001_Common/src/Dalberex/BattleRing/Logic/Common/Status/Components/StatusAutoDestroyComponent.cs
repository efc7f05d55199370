/*
 * Status component that adds nothing to the base beyond its own opcode.
 */
using MessagePack;
using GFrameCore;

namespace Common
{
    [MessagePackObject]
    public class StatusAutoDestroyComponent : StatusBaseComponent
    {
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.StatusAutoDestroyComponent;
        }
    }
}
