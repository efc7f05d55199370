using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common {
	[ExplicitOpcode(229)]
	[MessagePackObject]
	[ServerOnly]
	public class GameFailedPlayerDieComponent: GameLogicComponent {
		public override ushort GetOpCode() {
			return (ushort)Opcode.GameFailedPlayerDieComponent;
		}
	}
}
