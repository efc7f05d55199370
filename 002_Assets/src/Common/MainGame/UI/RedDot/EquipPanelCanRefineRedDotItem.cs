/*
 * Red dot that lights when a watched slot holds a refinable item that is below the max refine
 * count for its rank, while the player has more than one of that item id. The slots come from an
 * EquipPosToggle or SetEquipPos. The dot refreshes on equip, refine and item count events.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

public class EquipPanelCanRefineRedDotItem : RedDotItemBase {
	private List<EquipPos> myEquipPosList = new List<EquipPos>();

	private void Awake() {
		if (GetComponent<EquipPosToggle>() != null)
			myEquipPosList = GetComponent<EquipPosToggle>().myEquipPos;
	}

	protected override void HandlePlayerUpdate() {
		base.HandlePlayerUpdate();

		MeManager.MainPlayer.OnEquipUpdate += MainPlayer_OnEquipUpdate;
		MeManager.MainPlayer.OnEquipRefine += MainPlayer_OnEquipRefine;
		MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
	}

	private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count,
		AwardSourceData sourceData) {
		Refresh();
	}

	protected override void OnDestroy() {
		base.OnDestroy();

		if (MeManager.MainPlayer != null) {
			MeManager.MainPlayer.OnEquipUpdate -= MainPlayer_OnEquipUpdate;
			MeManager.MainPlayer.OnEquipRefine -= MainPlayer_OnEquipRefine;
			MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
		}
	}

	/// <summary>
	/// Refreshes only when the refined item is equipped in a watched slot.
	/// </summary>
	private void MainPlayer_OnEquipRefine(int index) {
		foreach (var pos in myEquipPosList)
			if (MeManager.MainPlayer.Equips.TryGetValue(pos, out var equipIndex) &&
				index == equipIndex) {
				Refresh();
				break;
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

	public override bool ShowRedDot() {
		foreach (var pos in myEquipPosList)
			if (MeManager.MainPlayer.Equips.TryGetValue(pos, out var index)) {
				var data = MeManager.MainPlayer.GetItem(index);
				var info = EquipManager.Instance.GetInfo(data.Id);
				if (info.CanRefine) {
					// Both conditions must hold: refine times below the rank's max, and a Count
					// above 1 for the item found by that id.
					if (data.GetParam<ItemParamEquip>().GetRefineTimes()
						< Formula.GetPlayerEquipMaxRefineTimes(info.ItemInfo.Rank)
						&& MeManager.MainPlayer.FindItemById(data.Id).Count > 1)
						return true;
				}
			}

		return false;
	}
}
