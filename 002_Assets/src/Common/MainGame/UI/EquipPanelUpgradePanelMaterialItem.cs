/*
 * Shows one upgrade material icon with owned and required counts. A red dot appears when the
 * player holds fewer than required. The icon redraws whenever that item's count changes.
 */
using Common;
using UnityEngine;

public class EquipPanelUpgradePanelMaterialItem : PlayerUIBase {
	public Transform mySlot;
	public GameObject myRedDotItem;

	private int myItemId;
	private int myNeedCount;

	protected override void HandlePlayerUpdate() {
		base.HandlePlayerUpdate();

		MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
	}

	protected override void OnDestroy() {
		base.OnDestroy();

		MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
	}

	private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count,
		AwardSourceData sourceData) {
		// Only count changes for this material's id cause a redraw.
		if (id != myItemId)
			return;
		Refresh();
	}

	public void Init(int itemId, int needCount) {
		myItemId = itemId;
		myNeedCount = needCount;
		Refresh();
	}

	private void Refresh() {
		var playerHas = MeManager.MainPlayer.GetItemAmount(myItemId);

		// The icon is destroyed and recreated on every refresh.
		UIUtils.DestroyChildren(mySlot);
		ItemIconManager.Instance.Instantiate(myItemId, mySlot, true)
			.SetBottomRequireCount(playerHas, myNeedCount)
			.SetClickSwitchToInfoDialog();

		myRedDotItem.SetActive(playerHas < myNeedCount);
	}
}
