/*
 * Shows the upgrade view for one equipped item and sends the upgrade request. RefreshDetailPanel
 * must be called first. It stores the item, its equip parameters and the material list for the
 * next upgrade level. It then rebuilds the level pips, material rows, money cost, property preview
 * and the Jingjie gate. The click handler checks the player's stock against that stored material
 * list before sending the operation. The operation's callback refreshes the owning equip panel and
 * pops up a confirm dialog.
 */
using System;
using Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EquipPanelUpgradePanel : MonoBehaviour {
	public EquipPanel myEquipPanel;
	public Text myNameText;
	public MultiLanguageText myUpgradeLevelText;
	public Transform myUpgradeSlot;
	public GameObject myCurrentUpgradeGo;
	public GameObject myPreviewUpgradeGo;
	public GameObject myLockUpgradeGo;
	public MultiLanguageText myUpgradeUnlockLevelText;
	public EquipPanelPropPanel myPropPanel;
	public Text myCostMoneyText;
	public Transform myMergeItemSlot;
	public GameObject myItemPrefab;
	public Button myUpgradeBtn;
	public GameObject myCanUpgradeObj;
	public GameObject myJingjieLimitObj;
	public MultiLanguageText myJingjieLimitText;

	/// <summary>
	/// These hold the state from the last RefreshDetailPanel call, and OnUpgradeBtnClick reads
	/// them, so the panel must be refreshed before the button is used.
	/// </summary>
	private ItemData EquipItem;
	private ItemParamEquip EquipParam;
	private EquipUpgradeMatInfo EquipUpgradeMatInfo;

	protected CSLeaker __leaker;

	private void Awake() {
		myUpgradeBtn.onClick.AddListener(OnUpgradeBtnClick);
		__leaker = CSLeaker.Create(this);
	}

	public void RefreshDetailPanel(ItemData equipItem, ItemParamEquip equipParam) {
		EquipItem = equipItem;
		EquipParam = equipParam;

		var equipInfo = EquipManager.Instance.GetInfo(EquipItem.Info.ClassId);

		// This is the info for one step above the current upgrade level; its LevelLimit is shown
		// as the level the next step unlocks.
		var nextLevelInfo
			= EquipUpgradeManager.Instance.GetUpgradeInfo(EquipParam.UpgradeLevel + 1);

		EquipUpgradeMatInfo = EquipUpgradeManager.Instance
			.GetUpgradeMatInfo(EquipItem.Info.ClassId, EquipParam.UpgradeLevel + 1);

		myNameText.text = Formula.GetItemName(equipItem.Info.ClassId);
		// Shows the current equip level against the level cap of the current upgrade step.
		myUpgradeLevelText.Format(EquipParam.Level,
			EquipUpgradeManager.Instance.GetUpgradeInfo(EquipParam.UpgradeLevel).LevelLimit);

		myUpgradeUnlockLevelText.Format(nextLevelInfo.LevelLimit);

		UIUtils.DestroyActivedChildren(myUpgradeSlot);
		// Builds the pip row. With UpgradeLevel 3 and a max of 6, i runs 1–2 for two current pips.
		// At i=3 the test 4<6 passes, so one preview pip is added. Then i=4–5 add two locked pips.
		var i = 1;
		for (; i < EquipParam.UpgradeLevel; ++i)
			UIUtils.Instantiate(myCurrentUpgradeGo, myUpgradeSlot, false)
				.SetActive(true);
		if (i + 1 < Formula.PlayerEquipMaxUpgradeLevel)
			UIUtils.Instantiate(myPreviewUpgradeGo, myUpgradeSlot, false)
				.SetActive(true);
		i++;
		for (; i < Formula.PlayerEquipMaxUpgradeLevel; ++i)
			UIUtils.Instantiate(myLockUpgradeGo, myUpgradeSlot, false)
				.SetActive(true);

		UIUtils.DestroyActivedChildren(myMergeItemSlot);
		// The money entry only sets the cost text; every other material gets a row that tracks the
		// player's stock.
		foreach (var kv in EquipUpgradeMatInfo.Items) {
			if (kv.Key == Const.MoneyId)
				myCostMoneyText.text = kv.Value.ToString();
			else {
				var itemGo = UIUtils.Instantiate(myItemPrefab, myMergeItemSlot, false);
				var item = itemGo.GetComponent<EquipPanelUpgradePanelMaterialItem>();
				item.Init(kv.Key, kv.Value);
				item.gameObject.SetActive(true);
			}
		}

		// Math.Min keeps the preview at or below the max upgrade level.
		var nextUpgradeLevel = Math.Min(EquipParam.UpgradeLevel + 1,
			Formula.PlayerEquipMaxUpgradeLevel);
		myPropPanel.Init(equipInfo, EquipParam.Level, EquipParam.UpgradeLevel,
			EquipParam.RefineLevel, EquipParam.Level, nextUpgradeLevel,
			EquipParam.RefineLevel, true);

		// The next upgrade level must not exceed the player's Jingjie as an int; otherwise the
		// button area is hidden and a hint names the next Jingjie.
		if (EquipParam.UpgradeLevel + 1 > (int) MeManager.MainPlayer.Jingjie) {
			myJingjieLimitText.Format(LanguageManager.Instance
				.GetEnumName(MeManager.MainPlayer.Jingjie + 1));
			myCanUpgradeObj.SetActive(false);
			myJingjieLimitObj.SetActive(true);
		} else {
			myCanUpgradeObj.SetActive(true);
			myJingjieLimitObj.SetActive(false);
		}
	}

	private void OnUpgradeBtnClick() {
		// Checks against the stored list, including money; if the player is short, a system
		// message is shown and nothing is sent.
		if (!MeManager.MainPlayer.HasItems(EquipUpgradeMatInfo.Items)) {
			BroadcastManager.Instance.SystemMsg(LanguageManager.Instance
				.GetText("EquipPanel.UpgradePanel.ItemsNotEnough"));
			return;
		}

		OperPlayerEquipUpgrade.DoOperation(EquipItem.ItemIndex, () => {
			myEquipPanel.RefreshDetailPanel();

			// The dialog treats EquipParam.UpgradeLevel as the level just reached and one below it
			// as the previous level.
			var dialog =
				WindowManager.Instance.Popup(WindowName.EQUIP_UPGRADE_CONFIRM_DIALOG, true);
			dialog.GetComponent<EquipUpgradeConfirmDialog>()
				.Init(EquipItem, EquipParam.UpgradeLevel);
			dialog.GetComponent<EquipPanelPropPanel>().Init(EquipItem.Info.ClassId,
				EquipParam.Level, EquipParam.UpgradeLevel - 1, EquipParam.RefineLevel,
				EquipParam.Level, EquipParam.UpgradeLevel, EquipParam.RefineLevel, true);
		});
	}
}
