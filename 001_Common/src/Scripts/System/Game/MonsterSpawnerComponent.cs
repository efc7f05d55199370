using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common {
	[ExplicitOpcode(221)]
	[MessagePackObject]
	public class MonsterSpawnerComponent: GameLogicComponent {
		public override ushort GetOpCode() {
			return (ushort)Opcode.MonsterSpawnerComponent;
		}
	}
}
