/*
 * Red dot that lights when the item in any watched equip slot could gain a level by spending every
 * level-up material the player holds. The watched slots come from an EquipPosToggle on the same
 * object or from SetEquipPos. Global level-up and upgrade events are subscribed in Awake, and
 * player equip and item events once the player is set. OnDestroy removes all of them.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class EquipPanelCanLevelUpRedDotItem : RedDotItemBase {
	private List<EquipPos> myEquipPosList = new List<EquipPos>();

	private void Awake() {
		if (GetComponent<EquipPosToggle>() != null)
			myEquipPosList = GetComponent<EquipPosToggle>().myEquipPos;
		MyEventManager.OnEquipLevelUp += MyEventManager_OnEquipLevelUp;
		MyEventManager.OnEquipUpgrade += MyEventManager_OnEquipUpgrade;
	}

	protected override void HandlePlayerUpdate() {
		base.HandlePlayerUpdate();

		MeManager.MainPlayer.OnEquipUpdate += MainPlayer_OnEquipUpdate;
		MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
	}

	private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count,
		AwardSourceData sourceData) {
		// Refreshes on every item count change, whatever the id.
		Refresh();
	}

	protected override void OnDestroy() {
		base.OnDestroy();

		if (MeManager.MainPlayer != null) {
			MeManager.MainPlayer.OnEquipUpdate -= MainPlayer_OnEquipUpdate;
			MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
		}

		MyEventManager.OnEquipLevelUp -= MyEventManager_OnEquipLevelUp;
		MyEventManager.OnEquipUpgrade -= MyEventManager_OnEquipUpgrade;
	}

	/// <summary>
	/// Refreshes only when the upgraded item sits in a watched slot.
	/// </summary>
	private void MyEventManager_OnEquipUpgrade(int index) {
		foreach (var pos in myEquipPosList)
			if (MeManager.MainPlayer.Equips.TryGetValue(pos, out var equipIndex) &&
				index == equipIndex) {
				Refresh();
				break;
			}
	}

	private void MyEventManager_OnEquipLevelUp(int index) {
		foreach (var pos in myEquipPosList)
			if (MeManager.MainPlayer.Equips.TryGetValue(pos, out var equipIndex) &&
				index == equipIndex) {
				Refresh();
				break;
			}
	}

	private void MainPlayer_OnEquipUpdate(EquipPos pos, int index) {
		if (myEquipPosList.Contains(pos))
			Refresh();
	}

	public void SetEquipPos(EquipPos pos) {
		// Replaces any list taken from the toggle with this single slot.
		myEquipPosList = new List<EquipPos> { pos };
		Refresh();
	}

	public override bool ShowRedDot() {
		foreach (var pos in myEquipPosList)
			if (MeManager.MainPlayer.Equips.TryGetValue(pos, out var index)) {
				var data = MeManager.MainPlayer.GetItem(index).GetParam<ItemParamEquip>();

				// Maps each owned material's item index to its full count, so the exp is what
				// spending all of them would give; materials the player lacks are skipped.
				var count = new Dictionary<int, int>();
				foreach (var info in EquipLevelUpManager.Instance.GetAllLevelUpMatInfo()) {
					var item = MeManager.MainPlayer.GetItemById(info.Id);
					if (item == null)
						continue;
					count[item.ItemIndex] = item.Count;
				}

				var addExp =
					EquipLevelUpManager.Instance.CalcLevelMatAddExp(MeManager.MainPlayer,
						count);
				// The dot lights if that exp would carry the item past its current level.
				if (data.CalcNextLevelAndExp(addExp).Item1 != data.Level)
					return true;
			}

		return false;
	}
}
