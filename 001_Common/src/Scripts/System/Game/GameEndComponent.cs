/*
 * Records the game result and notifies listeners once the game is over, passing the container id
 * as the game id together with the winning faction.
 */
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common {
	[ExplicitOpcode((ushort)Opcode.GameEndComponent)]
	[MessagePackObject]
	public class GameEndComponent: GameLogicComponent {
		public delegate void GameEndDel(long gameId, int winFaction);
		public event GameEndDel OnGameEnd;

		/// <summary>
		/// The synced fields are set before the event fires, so handlers already see IsGameEnd and
		/// WinFaction. A second call overwrites them and fires again.
		/// </summary>
		public void DoEnd(int winFaction) {
			IsGameEnd = true;
			WinFaction = winFaction;

			// 不抛异常，否则还要改动很多
			if(OnGameEnd != null)
				OnGameEnd(Container.Id, winFaction);
		}

		#region SyncData
		[Key(0)] public bool IsGameEnd;
		[Key(1)] public int WinFaction;
		#endregion

		public override ushort GetOpCode() {
			return (ushort)Opcode.GameEndComponent;
		}
	}
}
