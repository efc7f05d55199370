/*
 * Pop-up shown after an upgrade, with the equip icon, the level cap of the given upgrade level and
 * a pip row.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class EquipUpgradeConfirmDialog : MonoBehaviour {
	public ItemIconEquip EquipIcon;
	public Transform myUpgradeLevelSlot;
	public Text myUnlockLevelText;
	public GameObject myCurrentUpgradeGo;
	public GameObject myLockUpgradeGo;

	protected CSLeaker __leaker;

	private void Awake() {
		__leaker = CSLeaker.Create(this);
	}

	public void Init(ItemData itemData, int upgradeLevel) {
		EquipIcon.Init(itemData, true);

		var info = EquipUpgradeManager.Instance.GetUpgradeInfo(upgradeLevel);
		myUnlockLevelText.text = info.LevelLimit.ToString();

		UIUtils.DestroyActivedChildren(myUpgradeLevelSlot);
		// Filled pips are drawn for i below upgradeLevel and locked pips up to one below the max.
		// Level 3 with a max of 6 gives two filled and three locked.
		var i = 1;
		for (; i < upgradeLevel; ++i)
			UIUtils.Instantiate(myCurrentUpgradeGo, myUpgradeLevelSlot, false)
				.SetActive(true);
		for (; i < Formula.PlayerEquipMaxUpgradeLevel; ++i)
			UIUtils.Instantiate(myLockUpgradeGo, myUpgradeLevelSlot, false)
				.SetActive(true);
	}
}
