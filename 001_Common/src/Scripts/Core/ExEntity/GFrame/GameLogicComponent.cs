/*
 * Base for game-level components: it gives subclasses the opcode and a cached lookup of the
 * sibling GameComponent on the same entity.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common {
	[ExplicitOpcode((ushort)Opcode.GameLogicComponent)]
	[MessagePackObject]
	public class GameLogicComponent: EcComponent {
		#region AttrComponents
		private GameComponent _Game;

		/// <summary>
		/// The lookup is cached on its first non-null result; while none is found, each access
		/// searches again.
		/// </summary>
		[IgnoreMember, JsonIgnore]
		public GameComponent Game { get { if(_Game == null) _Game = GetComponent<GameComponent>(); return _Game; } }
		#endregion

		public override ushort GetOpCode() {
			return (ushort)Opcode.GameLogicComponent;
		}
	}
}
