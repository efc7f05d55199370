/*
 * Red dot that lights when a watched slot's item is ready for its next upgrade step. The item must
 * be below the max upgrade level and sit exactly at the current step's level cap. The next step
 * must also be allowed by the player's Jingjie, and the player must hold every material. The dot
 * refreshes on upgrade, equip, item count and Jingjie changes.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;

public class EquipPanelCanUpgradeRedDotItem : RedDotItemBase {
	private List<EquipPos> myEquipPosList = new List<EquipPos>();

	private void Awake() {
		if (GetComponent<EquipPosToggle>() != null)
			myEquipPosList = GetComponent<EquipPosToggle>().myEquipPos;
		MyEventManager.OnEquipUpgrade += MyEventManager_OnEquipUpgrade;
	}

	protected override void HandlePlayerUpdate() {
		base.HandlePlayerUpdate();

		MeManager.MainPlayer.OnEquipUpdate += MainPlayer_OnEquipUpdate;
		MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
		// A Jingjie change can open the gate checked in ShowRedDot, so it triggers a refresh.
		MeManager.MainPlayer.OnJingjieUpdate += MainPlayer_OnJingjieUpdate;
	}

	private void MainPlayer_OnJingjieUpdate(Jingjie obj) {
		Refresh();
	}

	private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count,
		AwardSourceData sourceData) {
		Refresh();
	}

	protected override void OnDestroy() {
		base.OnDestroy();

		if (MeManager.MainPlayer != null) {
			MeManager.MainPlayer.OnEquipUpdate -= MainPlayer_OnEquipUpdate;
			MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
			MeManager.MainPlayer.OnJingjieUpdate -= MainPlayer_OnJingjieUpdate;
		}

		MyEventManager.OnEquipUpgrade -= MyEventManager_OnEquipUpgrade;
	}

	private void MyEventManager_OnEquipUpgrade(int index) {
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
				var itemParam = data.GetParam<ItemParamEquip>();

				// Items already at the max upgrade level are skipped.
				if (itemParam.UpgradeLevel >= Formula.PlayerEquipMaxUpgradeLevel)
					continue;

				var info =
					EquipUpgradeManager.Instance.GetUpgradeInfo(itemParam.UpgradeLevel);
				// An upgrade is only offered once the equip level equals the LevelLimit of the
				// current step.
				if (itemParam.Level != info.LevelLimit)
					continue;
				// This is the same Jingjie gate the upgrade panel uses to hide its button.
				if (itemParam.UpgradeLevel + 1 > (int) MeManager.MainPlayer.Jingjie)
					continue;

				// The material list is the one for the next step, the same one the upgrade panel
				// checks on click.
				var matInfo = EquipUpgradeManager.Instance
					.GetUpgradeMatInfo(data.Id, itemParam.UpgradeLevel + 1);

				if (MeManager.MainPlayer.HasItems(matInfo.Items))
					return true;
			}

		return false;
	}
}
