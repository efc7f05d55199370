using Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the full details of one owned equipment item. These cover the icon, name, level against
/// its upgrade cap, quality, experience toward the next level, upgrade stars and property panel.
/// Init hides the whole panel for an index of 0 or less. Otherwise it refreshes the display and
/// points the replace and upgrade red dots at mirrors supplied by the caller. RefreshProp also
/// derives EquipPos from the item's equip type info, and Init then uses that position for the
/// new-mark and level-up markers, so it must run first. Fields that may be unassigned in a given
/// layout are null-checked.
/// </summary>
public class CharacterPanelEquipDetailPanel : PlayerUIBase
{
    public ItemIconEquip myIcon;
    public Text myName;
    public MultiLanguageText myLevel;
    public Text myQualityText;
    public Text myExpText;
    public Slider myExpSlider;
    public Transform myUpgradeSlot;
    public GameObject myStar;
    public GameObject myEmptyStar;
    public Text myDescText;
    public EquipPanelPropPanel myEquipPropPanel;
    public Button myReplaceBtn;
    public Button myLevelUpBtn;
    public Button myConfirmBtn;
    public Button myTakeOffBtn;

    [Header("红点")]
    public RedDotMirrorItem myReplaceRedDotItem;
    public RedDotMirrorItem myUpgradeRedDotItem;
    public EquipPanelCanLevelUpRedDotItem myLevelUpMarkRedDotItem;
    public EquipNewMark myNewMarkItem;

    [System.NonSerialized]
    public EquipPos EquipPos;
    [System.NonSerialized]
    public int Index;

    public void Init(int index, RedDotItemBase replaceRedDot = null, RedDotItemBase upgradeRedDotItem = null)
    {
        Index = index;
        gameObject.SetActive(index > 0);
        if (index > 0)
        {
            RefreshProp(index);
        }
        // The mirrors are set even when the panel is hidden, and a null argument is passed
        // straight through.
        myReplaceRedDotItem.SetMirror(replaceRedDot);
        myUpgradeRedDotItem.SetMirror(upgradeRedDotItem);
        if (index > 0)
        {
            myNewMarkItem.SetTypes(EquipManager.Instance.GetCanEquipEquipTypes(EquipPos));
            myLevelUpMarkRedDotItem.SetEquipPos(EquipPos);
        }
    }

    private void RefreshProp(int index)
    {
        ItemData data = MeManager.MainPlayer.GetItem(index);
        EquipInfo info = EquipManager.Instance.GetInfo(data.Id);
        EquipPos = info.TypeInfo.EquipPos;
        ItemParamEquip param = data.GetParam<ItemParamEquip>();
        myIcon.Init(data, true);
        if (myName != null)
        {
            myName.text = data.Info.Name;
        }
        if (myLevel != null)
        {
            // The displayed level cap depends on the item's upgrade level. For example, level 12
            // at an upgrade level whose LevelLimit is 20 is formatted with 12 and 20.
            int upgradeLimit = EquipUpgradeManager.Instance.GetUpgradeInfo(param.UpgradeLevel).LevelLimit;
            myLevel.Format(param.Level, upgradeLimit);
        }
        if (myQualityText != null)
        {
            myQualityText.text = Formula.GetItemRankText(info.ItemInfo.Rank);
        }
        // The bar's target is the experience required for the next level. An Exp of 30 toward a
        // requirement of 120 shows "30/120" and a slider value of 0.25, with 1f forcing float
        // division.
        int expMax = EquipLevelUpManager.Instance.GetLevelInfo(param.Level + 1).Exp;
        if (myExpText != null)
        {
            myExpText.text = string.Format("{0}/{1}", param.Exp, expMax);
        }
        if (myExpSlider != null)
        {
            myExpSlider.value = param.Exp * 1f / expMax;
        }
        if (myUpgradeSlot != null)
        {
            // Old stars are cleared first so that repeated refreshes do not pile up.
            myUpgradeSlot.DestroyActivedChildren();
            // Filled stars are drawn for upgrade levels 1 up to UpgradeLevel - 1, and empty stars
            // fill the rest up to the maximum. If the maximum were 5, an UpgradeLevel of 3 would
            // give 2 filled and 2 empty stars.
            for (int i = 1; i < param.UpgradeLevel; ++i)
            {
                UIUtils.Instantiate(myStar, myUpgradeSlot, false).SetActive(true);
            }
            for (int i = param.UpgradeLevel; i < Formula.PlayerEquipMaxUpgradeLevel; ++i)
            {
                UIUtils.Instantiate(myEmptyStar, myUpgradeSlot, false).SetActive(true);
            }
        }
        myEquipPropPanel.Init(info, param.Level, param.UpgradeLevel, param.RefineLevel, true);
    }
}
