/*
 * Turn-order queue: entries are kept sorted by NextTime ascending, so the head is the entity
 * currently acting. It holds a round counter that raises OnRoundUpdate on change, and raises
 * insert and remove events. Awake rebinds each entry's RoundComponent after restore, because that
 * reference is not serialized.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common {
	[ExplicitOpcode((ushort)Opcode.RoundDriverComponent)]
	[MessagePackObject]
	public class RoundDriverComponent: GameLogicComponent {
		#region Callback
		public event Action<RoundRuntimeData> OnDataInsert;
		public event Action<int> OnDataRemove;
		public event Action OnRoundUpdate;
		#endregion

		#region SyncData
		/// <summary>
		/// Invariant: sorted by NextTime ascending, kept by InsertData.
		/// </summary>
		[Key(0)] public LinkedList<RoundRuntimeData> DataList = new LinkedList<RoundRuntimeData>();

		private int _Round = 0;

		/// <summary>
		/// 当前轮，开始为0
		/// </summary>
		[Key(1)]
		public int Round {
			get {
				return _Round;
			}
			set {
				if(value == _Round)
					return;

				_Round = value;
				OnRoundUpdate?.Invoke();
			}
		}
		#endregion

		#region Unsave
		/// <summary>
		/// 当前在做ac的实体
		/// </summary>
		[IgnoreMember]
		public RoundRuntimeData CurData {
			get {
				if(DataList.First != null)
					return DataList.First.Value;
				return null;
			}
		}

		/// <summary>
		/// 直接插值
		/// </summary>
		[IgnoreMember]
		public float CurTime {
			get {
				// Reads 0 before the first round and when the queue is empty.
				if(Round == 0)
					return 0;
				if(CurData == null)
					return 0;
				return CurData.NextTime;
			}
		}

		/// <summary>
		/// 恢复的时候
		/// </summary>
		public override void Awake() {
			base.Awake();
			foreach(var data in DataList) {
				// Entries whose entity no longer exists are logged and left with no
				// RoundComponent.
				var entity = Container.GetEntity(data.EntityId);
				if(entity == null) {
					LogUtils.Error("entity in roundDriver not exist:" + data.EntityId);
					continue;
				}

				data.RoundComponent = entity.GetComponent<RoundComponent>();
			}
		}
		#endregion

		#region PublicFunction
		public void InsertData(RoundRuntimeData data) {
			// Expects the entity to exist; GetEntity's result is used without a null check.
			data.RoundComponent = Container.GetEntity(data.EntityId).GetComponent<RoundComponent>();

			bool hasInsert = false;
			for(var node = DataList.First; node != null; node = node.Next) {
				// The strict comparison places ties after existing entries. For example, inserting
				// 3 into 1, 3, 5 gives 1, 3, 3(new), 5.
				if(node.Value.NextTime > data.NextTime) {
					DataList.AddBefore(node, data);
					hasInsert = true;
					break;
				}
			}
			if(!hasInsert)
				DataList.AddLast(data);

			OnDataInsert?.Invoke(data);
		}

		/// <summary>
		/// Removes only the first entry for the id, and raises OnDataRemove even when no entry
		/// matched.
		/// </summary>
		public void RemoveData(int entityId) {
			for(var node = DataList.First; node != null; node = node.Next) {
				if(node.Value.EntityId == entityId) {
					DataList.Remove(node);
					break;
				}
			}

			OnDataRemove?.Invoke(entityId);
		}

		public RoundRuntimeData FindData(int entityId) {
			for(var node = DataList.First; node != null; node = node.Next) {
				if(node.Value.EntityId == entityId) {
					return node.Value;
				}
			}
			return null;
		}
		#endregion

		public override ushort GetOpCode() {
			return (ushort)Opcode.RoundDriverComponent;
		}
	}
}
