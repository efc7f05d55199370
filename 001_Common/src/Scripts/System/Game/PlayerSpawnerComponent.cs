/*
 * Config holding a character class id, and a server-only player spawner component that reads it
 * through the typed Info.
 */
using System;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common {
	[Serializable]
	public class PlayerSpawnerComponentInfo: EcComponentInfo {
		public int CharacterClassId = 3100;
	}

	[ExplicitOpcode((ushort)Opcode.PlayerSpawnerComponent)]
	[MessagePackObject]
	[ServerOnly]
	public class PlayerSpawnerComponent: GameLogicComponent<PlayerSpawnerComponentInfo> {
		public override ushort GetOpCode() {
			return (ushort)Opcode.PlayerSpawnerComponent;
		}
	}
}
