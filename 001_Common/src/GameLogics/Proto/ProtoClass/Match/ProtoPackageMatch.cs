/*
 * Declares McPlayerOnlineResponse, a ResponseData whose body is a NodeId and a Handle under
 * MessagePack keys 0 and 1.
 */
namespace Common
{
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.McPlayerOnlineResponse)]
    public class McPlayerOnlineResponse : ResponseData
    {
        [MessagePack.Key(0)] public int NodeId;

        [MessagePack.Key(1)] public int Handle;

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.McPlayerOnlineResponse;
        }
    }
}
