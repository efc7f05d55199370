/*
 * Red dot on an equip slot toggle. It lights when a watched slot is empty and the player owns a
 * fitting item. It also lights when a fitting owned item outranks the equipped one. Awake
 * subscribes to MeManager.MainPlayer directly, so the player must exist before this component
 * wakes.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

[RequireComponent(typeof(EquipPosToggle))]
public class EquipPanelRedDotItem : RedDotItemBase {
	private List<EquipPos> myEquipPosList;

	private void Awake() {
		myEquipPosList = GetComponent<EquipPosToggle>().myEquipPos;

		MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
		MeManager.MainPlayer.OnEquipUpdate += MainPlayer_OnEquipUpdate;
	}

	protected override void OnDestroy() {
		base.OnDestroy();

		if (MeManager.MainPlayer != null) {
			MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
			MeManager.MainPlayer.OnEquipUpdate -= MainPlayer_OnEquipUpdate;
		}
	}

	public void SetEquipPos(EquipPos pos) {
		myEquipPosList = new List<EquipPos> { pos };
		Refresh();
	}

	private void MainPlayer_OnEquipUpdate(EquipPos pos, int index) {
		if (myEquipPosList.Contains(pos))
			Refresh();
	}

	private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count,
		AwardSourceData sourceData) {
		// Ids with no equip info are ignored; other items refresh the dot only if their type maps
		// to a watched slot.
		var info = EquipManager.Instance.GetInfo(id);
		if (info == null)
			return;

		if (Const.EquipTypes.Contains(info.ItemInfo.ItemType)) {
			var typeInfo = EquipManager.Instance.GetTypeInfo(info.ItemInfo.ItemType);
			if (myEquipPosList.Contains(typeInfo.EquipPos))
				Refresh();
		}
	}

	public override bool ShowRedDot() {
		foreach (var pos in myEquipPosList) {
			var types = EquipManager.Instance.GetCanEquipEquipTypes(pos);
			var itemDict = MeManager.MainPlayer.FindItemsByType(types);
			// For an empty slot, owning any fitting item is enough to light the dot.
			if (!MeManager.MainPlayer.Equips.TryGetValue(pos, out var equipIndex)) {
				if (itemDict.Count > 0)
					return true;
			} else {
				// Each fitting item other than the equipped one is compared by rank, and the dot
				// lights on the first item ranked higher.
				var rank = MeManager.MainPlayer.GetItem(equipIndex).Info.Rank;
				foreach (var kv in itemDict) {
					foreach (var index in kv.Value)
						if (index == equipIndex)
							continue;
						else if (MeManager.MainPlayer.GetItem(index).Info.Rank > rank)
							return true;
				}
			}
		}

		return false;
	}
}
