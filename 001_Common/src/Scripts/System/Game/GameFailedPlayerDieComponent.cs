/*
 * Server-only game logic component that carries only its opcode and has no logic or data of its
 * own.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common {
	[ExplicitOpcode((ushort)Opcode.GameFailedPlayerDieComponent)]
	[MessagePackObject]
	[ServerOnly]
	public class GameFailedPlayerDieComponent: GameLogicComponent {
		public override ushort GetOpCode() {
			return (ushort)Opcode.GameFailedPlayerDieComponent;
		}
	}
}
