/*
 * Generic layer that gives game logic components a typed view of their config, and a server-only
 * component for normal monster setup.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common {
	[MessagePackObject]
	public class GameLogicComponent<T>: GameLogicComponent where T : EcComponentInfo {
		private T _TypedInfo;

		/// <summary>
		/// Casts _Info to T once and caches it; a mismatched type yields null, and the cast is
		/// retried on the next access.
		/// </summary>
		[IgnoreMember, JsonIgnore]
		public T Info { get { if(_TypedInfo == null) _TypedInfo = _Info as T; return _TypedInfo; } }
	}

	[ExplicitOpcode((ushort)Opcode.GameMonsterNormalComponent)]
	[MessagePackObject]
	[ServerOnly]
	public class GameMonsterNormalComponent: GameLogicComponent<GameMonsterNormalComponentInfo> {
		public override ushort GetOpCode() {
			return (ushort)Opcode.GameMonsterNormalComponent;
		}
	}
}
