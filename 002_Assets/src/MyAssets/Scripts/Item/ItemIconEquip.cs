/*
 * Equipment item icon. The ItemInfo Init hides the equipped marker and refine label before the
 * base init. The ItemData Init runs the base, which passes through that override, then shows the
 * level as "Lv" text and the refine count from the equip params. When ShowEquipedIcon is set, it
 * also marks whether the main player has this item index equipped.
 */
using UnityEngine;

public class ItemIconEquip : ItemIcon
{
    public GameObject myEquipedGo;
    public bool ShowEquipedIcon;
    public UnityEngine.UI.Text myRefineText;

    public override ItemIcon Init(Common.ItemInfo info, bool showRedPoint = true)
    {
        myEquipedGo.gameObject.SetActive(false);
        SetRefineLevel(0);
        return base.Init(info, showRedPoint);
    }

    public override ItemIcon Init(Common.ItemData itemData, bool showRedPoint = true)
    {
        base.Init(itemData, showRedPoint);
        var param = itemData.GetParam<Common.ItemParamEquip>();
        // This replaces any bottom text from the base init with "Lv" and the level, so 12 shows
        // "Lv12".
        SetBottomLevel(param.Level);
        SetRefineLevel(param.GetRefineTimes());
        if (ShowEquipedIcon)
        {
            ShowEquiped();
        }
        return this;
    }

    public ItemIconEquip SetBottomLevel()
    {
        var param = myItemData.GetParam<Common.ItemParamEquip>();
        return SetBottomLevel(param.Level);
    }

    public ItemIconEquip SetBottomLevel(int level)
    {
        SetBottomText($"Lv{level}");
        return this;
    }

    public void SetRefineLevel(int refineLevel)
    {
        // Zero hides the label; any other value is shown as it is.
        if (refineLevel == 0)
        {
            myRefineText.gameObject.SetActive(false);
            return;
        }
        myRefineText.gameObject.SetActive(true);
        myRefineText.text = refineLevel.ToString();
    }

    void ShowEquiped()
    {
        // The item counts as equipped when its index appears among the values of the player's
        // Equips dictionary.
        var isEquiped = MeManager.MainPlayer.Equips.ContainsValue(myItemData.ItemIndex);
        if (myEquipedGo != null) myEquipedGo.SetActive(isEquiped);
    }
}
