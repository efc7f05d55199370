/*
 * Pop-up that lists only the refine properties whose level changed. Each row shows the old and new
 * values and a star row for that slot.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class EquipRefineConfirmDialog : MonoBehaviour {
	public ItemIconEquip EquipIcon;
	public Transform myPropSlot;
	public GameObject myPropItem;

	protected CSLeaker __leaker;

	private void Awake() {
		__leaker = CSLeaker.Create(this);
	}

	public void Init(ItemData itemData, List<int> originRefineLevel,
		List<int> refineLevel) {
		EquipIcon.Init(itemData, true);
		var info = EquipManager.Instance.GetInfo(itemData.Info.ClassId);

		var originRefine = BattleFormula.CalcEquipRefineProps(info, originRefineLevel);
		var refine = BattleFormula.CalcEquipRefineProps(info, refineLevel);

		UIUtils.DestroyActivedChildren(myPropSlot);
		// Both level lists and info.RefinePropTypes are indexed per refine slot, so they must line
		// up; unchanged slots are skipped.
		for (var index = 0; index < originRefineLevel.Count; index++) {
			if (originRefineLevel[index] == refineLevel[index])
				continue;

			var item = UIUtils.Instantiate(myPropItem, myPropSlot, false);
			item.SetActive(true);

			var type = info.RefinePropTypes[index];
			var origin = originRefine[type];
			var now = refine[type];

			var script = item.GetComponent<PlayerPropItem>();
			script.Init(type, origin, now, true);
			// Plain stars mark levels kept and coloured stars mark levels gained. Going from 2 to
			// 4 gives one plain star (i=1), then two coloured ones (i=2,3).
			for (var i = 1; i < originRefineLevel[index]; i++)
				script.myPropTypeText.text += "★";
			for (var i = originRefineLevel[index]; i < refineLevel[index]; i++)
				script.myPropTypeText.text += "<color=#F7CE6F>★</color>";
		}
	}
}
