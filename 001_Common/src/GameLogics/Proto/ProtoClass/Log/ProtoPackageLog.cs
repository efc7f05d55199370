/*
 * Carries one log entry as a request: a LogLevel, a player id, a name, the message text and a
 * version string under MessagePack keys 0 to 4.
 */
namespace Common
{
    [MessagePack.MessagePackObject(false)]
    [GFrameCore.ExplicitOpcode((ushort)Opcode.LogRequest)]
    public class LogRequest : RequestData
    {
        [MessagePack.Key(0)] public LogLevel LogType;

        [MessagePack.Key(1)] public long PlayerId;

        [MessagePack.Key(2)] public string Name;

        [MessagePack.Key(3)] public string Msg;

        [MessagePack.Key(4)] public string Version;
        
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.LogRequest;
        }
    }
}
