/*
 * Fills an equipment property panel with main, secondary and refine values, each shown as a
 * current value and a next value. Every Init overload ends in the eight-argument one. The short
 * overloads pass the current level, upgrade level and refine levels again as the next ones, so the
 * preview equals the current value. The id overloads first look up the EquipInfo through
 * EquipManager. Awake collects the items into the base list myPropItems in main, secondary, refine
 * order.
 */
using System.Collections.Generic;
using Common;

public class EquipPanelPropPanel : CharacterPanelPropPanelBase
{
    public PlayerPropItem myMainPropItem; //主属性
    public PlayerPropItem mySecPropItem; //副属性
    public List<PlayerPropItem> myRefinePropItems; //洗练属性
    public List<UnityEngine.GameObject> myRefineGos;

    private void Awake()
    {
        myPropItems = new List<PlayerPropItem>();
        myPropItems.Add(myMainPropItem);
        myPropItems.Add(mySecPropItem);
        myPropItems.AddRange(myRefinePropItems);
    }

    /// <summary>
    /// 初始化属性面板
    /// </summary>
    /// <param name="equipId">装备Id</param>
    /// <param name="level">等级</param>
    /// <param name="upgradeLevel">进阶等级</param>
    public void Init(int equipId, int level, int upgradeLevel, List<int> refineLevel, bool instant = true)
    {
        EquipInfo equipInfo = EquipManager.Instance.GetInfo(equipId);
        Init(equipInfo, level, upgradeLevel, refineLevel, level, upgradeLevel, refineLevel, instant);
    }

    /// <summary>
    /// 初始化属性面板
    /// </summary>
    /// <param name="equipInfo">装备信息</param>
    /// <param name="level">等级</param>
    /// <param name="upgradeLevel">进阶等级</param>
    public void Init(EquipInfo equipInfo, int level, int upgradeLevel, List<int> refineLevel, bool instant = true)
    {
        Init(equipInfo, level, upgradeLevel, refineLevel, level, upgradeLevel, refineLevel, instant);
    }

    /// <summary>
    /// 初始化属性面板
    /// </summary>
    /// <param name="equipId">装备Id</param>
    /// <param name="level">等级</param>
    /// <param name="upgradeLevel">进阶等级</param>
    public void Init(int equipId, int level, int upgradeLevel, List<int> refineLevel, int nextLevel, int nextUpgradeLevel, List<int> nextRefineLevel, bool instant = true)
    {
        EquipInfo equipInfo = EquipManager.Instance.GetInfo(equipId);
        Init(equipInfo, level, upgradeLevel, refineLevel, nextLevel, nextUpgradeLevel, nextRefineLevel, instant);
    }

    /// <summary>
    /// 初始化属性面板
    /// </summary>
    /// <param name="equipInfo">装备信息</param>
    /// <param name="level">等级</param>
    /// <param name="upgradeLevel">进阶等级</param>
    public void Init(EquipInfo equipInfo, int level, int upgradeLevel, List<int> refineLevel, int nextLevel, int nextUpgradeLevel, List<int> nextRefineLevel, bool instant = true)
    {
        // The main and secondary items are optional, and a null field skips its calculation. The
        // dictionary indexers expect the calculated props to contain the type named in equipInfo
        // and throw KeyNotFoundException otherwise.
        if (myMainPropItem != null)
        {
            Dictionary<PropType, int> mainProps = BattleFormula.CalcEquipMainProps(equipInfo, level, upgradeLevel);
            Dictionary<PropType, int> nextMainProps = BattleFormula.CalcEquipMainProps(equipInfo, nextLevel, nextUpgradeLevel);
            myMainPropItem.Init(equipInfo.MainPropType, mainProps[equipInfo.MainPropType], nextMainProps[equipInfo.MainPropType], instant);
        }

        if (mySecPropItem != null)
        {
            Dictionary<PropType, int> secProps = BattleFormula.CalcEquipSecProps(equipInfo, level, upgradeLevel);
            Dictionary<PropType, int> nextSecProps = BattleFormula.CalcEquipSecProps(equipInfo, nextLevel, nextUpgradeLevel);
            mySecPropItem.Init(equipInfo.SecPropType, secProps[equipInfo.SecPropType], nextSecProps[equipInfo.SecPropType], instant);
        }

        if (myRefinePropItems.Count > 0)
        {
            Dictionary<PropType, int> refineProps = BattleFormula.CalcEquipRefineProps(equipInfo, refineLevel);
            Dictionary<PropType, int> nextRefineProps = BattleFormula.CalcEquipRefineProps(equipInfo, nextRefineLevel);
            for (int i = 0; i < myRefinePropItems.Count; i++)
            {
                // Slots beyond the equipment's refine property types are hidden. For example, 4
                // slots and 2 types show only slots 0 and 1. Both refineLevel and nextRefineLevel
                // need an entry for every shown slot.
                if (i >= equipInfo.RefinePropTypes.Count)
                {
                    myRefinePropItems[i].gameObject.SetActive(false);
                }
                else
                {
                    myRefinePropItems[i].gameObject.SetActive(true);
                    PropType type = equipInfo.RefinePropTypes[i];
                    int value = refineProps[type];
                    int nextValue = nextRefineProps[type];

                    myRefinePropItems[i].Init(type, value, nextValue, instant);
                    // Stars are appended after Init has set the text. The current level adds level
                    // minus one filled stars, and each level gained in the preview adds one
                    // coloured hollow star. For example, level 3 previewed to 5 gives ★★ followed
                    // by two ☆.
                    for (int j = 1; j < refineLevel[i]; j++)
                    {
                        myRefinePropItems[i].myPropTypeText.text += "★";
                    }

                    for (int j = refineLevel[i]; j < nextRefineLevel[i]; j++)
                    {
                        myRefinePropItems[i].myPropTypeText.text += "<color=#F7CE6F>☆</color>";
                    }
                }
            }

            // The extra refine objects are shown only when the refine calculation returned at
            // least one property.
            foreach (var item in myRefineGos)
            {
                item.SetActive(refineProps.Count != 0);
            }
        }
    }
}
