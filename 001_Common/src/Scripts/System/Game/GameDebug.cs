/*
 * Debug-only tools: modifications that force an equipment item or a skill onto an entity, a
 * server-only controller marker that needs a RoundComponent, and a component carrying debug
 * settings whose presence marks a debug game. Each modification is built by its static Run and
 * executed by the entity's container.
 */
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;

namespace Common {
	/// <summary>
	/// Synced debug switches; AI starts off.
	/// </summary>
	[MessagePackObject]
	public class GameDebugSetting {
		[Key(0)] public bool AiOn = false;
	}

	[MessagePackObject]
	public class DebugChangeEquipModifaction: EcModifaction {
		[Key(1)] public int EquipId;
		[Key(2)] public int Level;
		[Key(3)] public int UpgradeLevel;
		[Key(4)] public List<int> RefineLevels;

		/// <summary>
		/// Reuses the equipped item whose Id matches EquipId. The loop does not break, so if
		/// several match, the last one seen wins.
		/// </summary>
		protected override void RunImpl(EcEntity entity) {
			EquipAgentComponent equipAgent = entity.GetComponent<EquipAgentComponent>();
			ItemData targetEquipItem = null;
			foreach(var pair in equipAgent.Equips) {
				if(pair.Value.Id == EquipId)
					targetEquipItem = pair.Value;
			}

			// When nothing matches, it creates a single new item in an unused index with a fresh
			// equip parameter.
			if(targetEquipItem == null) {
				targetEquipItem = new ItemData();
				targetEquipItem.ItemIndex = FindFreeItemIndex(equipAgent.Equips);
				targetEquipItem.Id = EquipId;
				targetEquipItem.Count = 1;
				targetEquipItem.AddParam(new ItemParamEquip());
			}

			// The level, upgrade and refine values replace whatever the item had, and the refine
			// list is shared by reference with this modification.
			ItemParamEquip equipParam = targetEquipItem.GetParam<ItemParamEquip>();
			equipParam.Level = Level;
			equipParam.UpgradeLevel = UpgradeLevel;
			equipParam.RefineLevel = RefineLevels;

			// The slot comes from the equipment's type info, so equipping may replace whatever
			// already sits in that slot.
			EquipInfo equipInfo = EquipManager.Instance.GetInfo(EquipId);
			equipAgent.Equip(equipInfo.TypeInfo.EquipPos, targetEquipItem);
		}

		/// <summary>
		/// Returns the smallest index from 1 to 9999 not used by any current equip. For example,
		/// used indices {1, 2, 4} give 3. It returns -1 when all are taken.
		/// </summary>
		private int FindFreeItemIndex(Dictionary<EquipPos, ItemData> equips) {
			List<int> itemIndexList = new List<int>();
			foreach(var pair in equips) {
				itemIndexList.Add(pair.Value.ItemIndex);
			}

			for(int i = 1; i < 10000; i++) {
				if(!itemIndexList.Contains(i))
					return i;
			}

			return -1;
		}

		public static void Run(EcEntity entity, int equipId, int level, int upgradeLevel, List<int> refineLevels) {
			var modifaction = new DebugChangeEquipModifaction();
			modifaction.EntityId = entity.Id;
			modifaction.EquipId = equipId;
			modifaction.Level = level;
			modifaction.UpgradeLevel = upgradeLevel;
			modifaction.RefineLevels = refineLevels;

			entity.Container.RunModifaction(modifaction);
		}

		public override ushort GetOpCode() {
			return (ushort)Opcode.DebugChangeEquipModifaction;
		}
	}

	[MessagePackObject]
	public class DebugChangeSkillModifaction: EcModifaction {
		[Key(1)] public int SkillIndex;
		[Key(2)] public int SkillId;
		[Key(3)] public int Level;
		[Key(4)] public int Rank;

		/// <summary>
		/// Hands the skill slot, id, level and rank straight to the entity's SkillAgentComponent.
		/// </summary>
		protected override void RunImpl(EcEntity entity) {
			entity.GetComponent<SkillAgentComponent>().EquipSkill(SkillIndex, SkillId, Level, Rank);
		}

		/// <summary>
		/// Builds the modification for this entity and runs it through the container, as the
		/// equipment variant does.
		/// </summary>
		public static void Run(EcEntity entity, int skillIndex, int skillId, int level, int rank) {
			var modifaction = new DebugChangeSkillModifaction();
			modifaction.EntityId = entity.Id;
			modifaction.SkillIndex = skillIndex;
			modifaction.SkillId = skillId;
			modifaction.Level = level;
			modifaction.Rank = rank;

			entity.Container.RunModifaction(modifaction);
		}

		public override ushort GetOpCode() {
			return (ushort)Opcode.DebugChangeSkillModifaction;
		}
	}

	/// <summary>
	/// Server-only marker component; the Require attribute ties it to entities that have a
	/// RoundComponent.
	/// </summary>
	[MessagePackObject]
	[Require(typeof(RoundComponent))]
	[ServerOnly]
	public class DebugCharacterControllerComponent: EcComponent {
		public override ushort GetOpCode() {
			return (ushort)Opcode.DebugCharacterControllerComponent;
		}
	}

	/// <summary>
	/// Its presence is what GameComponent.IsDebugGame checks. Settings starts with default values
	/// and is synced under key 0.
	/// </summary>
	[MessagePackObject]
	[ServerOnly]
	public class GameDebugCenterComponent: GameLogicComponent {
		#region SyncData
		[Key(0)] public GameDebugSetting Settings = new GameDebugSetting();

		public override ushort GetOpCode() {
			return (ushort)Opcode.GameDebugCenterComponent;
		}

		#endregion
	}
}
