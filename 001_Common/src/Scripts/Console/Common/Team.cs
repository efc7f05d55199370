/*
 * Team network message holding a team id and its player list, serialized by MessagePack under
 * integer keys and reporting the Team opcode.
 */
using System.Collections.Generic;
using MessagePack;
using GFrameCore;

namespace Common
{
    /// <summary>
    /// Team 对应的RpcId是103
    /// </summary>
	[ExplicitOpcode((ushort)Opcode.Team)]
	[MessagePackObject(false)]
	public class Team : MySerializable
	{
		[Key(0)]
	    public long TeamId;
		[Key(1)]
	    public List<GamePlayerInfo> Players = new List<GamePlayerInfo>();

        public override ushort GetOpCode()
        {
            return (ushort)Opcode.Team;
        }
	}
}
