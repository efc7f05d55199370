/*
 * Game logic component for monster spawning; it carries only its opcode.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common {
	[ExplicitOpcode((ushort)Opcode.MonsterSpawnerComponent)]
	[MessagePackObject]
	public class MonsterSpawnerComponent: GameLogicComponent {
		public override ushort GetOpCode() {
			return (ushort)Opcode.MonsterSpawnerComponent;
		}
	}
}
