/*
 * Central game-state component: it relays damage and death events to subscribers and keeps a list
 * of active battles. It also gives cached access to the ground, round driver, spawners, end and
 * debug components, and queues incoming round messages. HandlePackMsg and HandleRoundMsg append
 * rounds in arrival order; GetRoundMsg takes them from the front, one per call.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common {
	[ExplicitOpcode((ushort)Opcode.GameComponent)]
	[MessagePackObject]
	public class GameComponent: EcComponent<GameComponentInfo> {
		#region 事件分发
		public delegate void DamageDel(int sourceId, int sourceFaction, int targetId, int targetFaction, int hp, bool block, bool crit, Pos2d pos);
		public delegate void DieDel(int sourceId, int sourceFaction, int targetId, int targetFaction);
		public event DamageDel OnDamage;
		public event DieDel OnDie;

		/// <summary>
		/// List.Add keeps duplicates, so adding the same battle twice leaves two entries.
		/// </summary>
		public void AddBattle(BattleComponent battle) {
			BattleList.Add(battle);
		}

		/// <summary>
		/// Removes only the first matching entry, and does nothing if the battle is absent.
		/// </summary>
		public void RemoveBattle(BattleComponent battle) {
			BattleList.Remove(battle);
		}

		/// <summary>
		/// A throwing handler stops the handlers after it in the invocation list, but its exception
		/// is logged and not rethrown, so the caller's damage flow continues.
		/// </summary>
		public void FireDamage(int sourceId, int sourceFaction, int targetId, int targetFaction, int hp, bool block, bool crit, Pos2d pos) {
			try {
				OnDamage?.Invoke(sourceId, sourceFaction, targetId, targetFaction, hp, block, crit, pos);
			} catch(Exception e) {
				LogUtils.Exception(string.Format("OnDamage excep, sourceId:{0}, targetId:{1}", sourceId, targetId), e);
			}
		}

		/// <summary>
		/// Same guard as FireDamage: a handler failure is logged with the source and target ids and
		/// then swallowed.
		/// </summary>
		public void FireDie(int sourceId, int sourceFaction, int targetId, int targetFaction) {
			try {
				OnDie?.Invoke(sourceId, sourceFaction, targetId, targetFaction);
			} catch(Exception e) {
				LogUtils.Exception(string.Format("OnDie excep, sourceId:{0}, targetId:{1}", sourceId, targetId), e);
			}
		}
		#endregion

		#region SyncData
		/// <summary>
		/// Runtime-only despite its region: it is ignored by both serializers and kept up to date
		/// only through AddBattle and RemoveBattle.
		/// </summary>
		[IgnoreMember, JsonIgnore] public List<BattleComponent> BattleList = new List<BattleComponent>();
		[Key(0)] public int StageId;
		#endregion

		#region AttrComponents
		private GridGroundComponent    _Ground;
		private RoundDriverComponent   _RoundDriver;
		private PlayerSpawnerComponent _PlayerSpawn;
		private MonsterSpawnerComponent _MonsterSpawner;
		private GameEndComponent        _GameEnd;
		private GameMonsterNormalComponent _MonsterNormal;
		private GameDebugCenterComponent _DebugCenter;
		/// <summary>
		/// Each property caches its component after the first successful lookup and searches again
		/// while the component is missing.
		/// </summary>
		[IgnoreMember, JsonIgnore]

		public GridGroundComponent    Ground         { get { if(_Ground == null) _Ground = GetComponent<GridGroundComponent>(); return _Ground; } }
		[IgnoreMember, JsonIgnore]

		public RoundDriverComponent   RoundDriver    { get { if(_RoundDriver == null) _RoundDriver = GetComponent<RoundDriverComponent>(); return _RoundDriver; } }
		[IgnoreMember, JsonIgnore]

		public PlayerSpawnerComponent PlayerSpawn    { get { if(_PlayerSpawn == null) _PlayerSpawn = GetComponent<PlayerSpawnerComponent>(); return _PlayerSpawn; } }
		[IgnoreMember, JsonIgnore]

		public MonsterSpawnerComponent MonsterSpawner { get { if(_MonsterSpawner == null) _MonsterSpawner = GetComponent<MonsterSpawnerComponent>(); return _MonsterSpawner; } }
		[IgnoreMember, JsonIgnore]

		public GameEndComponent       GameEnd        { get { if(_GameEnd == null) _GameEnd = GetComponent<GameEndComponent>(); return _GameEnd; } }
		[IgnoreMember, JsonIgnore]

		public GameMonsterNormalComponent MonsterNormal { get { if(_MonsterNormal == null) _MonsterNormal = GetComponent<GameMonsterNormalComponent>(); return _MonsterNormal; } }
		[IgnoreMember, JsonIgnore]

		public GameDebugCenterComponent DebugCenter { get { if(_DebugCenter == null) _DebugCenter = GetComponent<GameDebugCenterComponent>(); return _DebugCenter; } }

		/// <summary>
		/// A game counts as a debug game exactly when a GameDebugCenterComponent is attached to the
		/// same entity.
		/// </summary>
		public bool IsDebugGame() {
			return DebugCenter != null;
		}
		#endregion

		public override ushort GetOpCode() {
			return (ushort)Opcode.GameComponent;
		}

		/// <summary>
		/// FIFO queue of rounds that have not yet been consumed; it is not serialized, so it starts
		/// empty after restore.
		/// </summary>
		[IgnoreMember] public LinkedList<GameRoundMsg> RoundMsgList = new LinkedList<GameRoundMsg>();

		public void HandlePackMsg(GamePackMsg msg) {
			LogUtils.Info(string.Format("GamePlayManager HandlePackMsg, roundCount:{0}", msg.RoundList.Count));
			// Rounds are enqueued in pack order, so the order they are consumed in matches the
			// order they were sent.
			foreach(var round in msg.RoundList) {
				HandleRoundMsg(round);
			}
		}

		public void HandleRoundMsg(GameRoundMsg msg) {
			LogUtils.Info(string.Format("GamePlayManager HandleRoundMsg, stepCount:{0}", msg.StepList.Count));
			RoundMsgList.AddLast(msg);
		}

		/// <summary>
		/// Returns null on an empty queue; otherwise it removes and returns the oldest round. For
		/// example, after A then B arrive, the calls return A, then B, then null.
		/// </summary>
		public GameRoundMsg GetRoundMsg() {
			if(RoundMsgList.Count == 0)
				return null;

			var msg = RoundMsgList.First.Value;
			RoundMsgList.RemoveFirst();

			return msg;
		}
	}

	/// <summary>
	/// Server-only game logic component that holds nothing beyond its opcode.
	/// </summary>
	[ExplicitOpcode((ushort)Opcode.GameSucMonsterDieComponent)]
	[MessagePackObject]
	[ServerOnly]
	public class GameSucMonsterDieComponent: GameLogicComponent {
		public override ushort GetOpCode() {
			return (ushort)Opcode.GameSucMonsterDieComponent;
		}
	}
}
