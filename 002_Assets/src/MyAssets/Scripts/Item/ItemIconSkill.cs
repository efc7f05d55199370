/*
 * Skill item icon. Both Init overloads take the skill info from the item's PartInfo. The ItemData
 * overload also shows the level and replaces the quality frame with the rank from the skill
 * params. When ShowEquipedIcon is set, it also marks which slot holds the skill.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemIconSkill : ItemIcon
{
    public GameObject myEquipedGo;
    public GameObject myEquipedImage;
    public UnityEngine.UI.Text myEquipedText;
    public GameObject myEquipedMask;
    public bool ShowEquipedIcon;

    Common.SkillInfo mySkillInfo;

    public override ItemIcon Init(Common.ItemInfo info, bool showRedPoint = true)
    {
        base.Init(info, showRedPoint);
        myEquipedGo.gameObject.SetActive(false);
        // The as cast yields null when PartInfo is not a SkillInfo.
        mySkillInfo = info.PartInfo as Common.SkillInfo;
        return this;
    }

    public override ItemIcon Init(Common.ItemData data, bool showRedPoint = true)
    {
        // base.Init(data) already routes through the ItemInfo override above, which hides
        // myEquipedGo and sets mySkillInfo.
        base.Init(data, showRedPoint);
        mySkillInfo = data.Info.PartInfo as Common.SkillInfo;
        if (ShowEquipedIcon)
        {
            ShowEquiped();
        }

        var param = data.GetParam<Common.ItemParamSkill>();
        SetBottomLevel(param.Level);
        // The skill param Rank overrides the frame that the base init set from the item's own
        // Rank.
        InitQualityImage(param.Rank);
        return this;
    }

    public ItemIconSkill SetBottomLevel()
    {
        var param = myItemData.GetParam<Common.ItemParamSkill>();
        return SetBottomLevel(param.Level);
    }

    public ItemIconSkill SetBottomLevel(int level)
    {
        SetBottomText($"Lv{level}");
        return this;
    }

    void ShowEquiped()
    {
        var player = MeManager.MainPlayer;
        // Looks up the owned item for this skill's class id and takes its item index to search the
        // slots of this skill type.
        var itemIndex = player.GetItemById(mySkillInfo.ClassId).ItemIndex;
        var index = -1;
        Dictionary<int, int> slots;
        if (player.EquipedSkills.TryGetValue(mySkillInfo.ItemInfo.ItemType, out slots))
        {
            // There is no break, so if the index sits in several slots the last one visited wins.
            foreach (var item in slots)
            {
                if (item.Value == itemIndex)
                {
                    index = item.Key;
                }
            }
        }

        if (myEquipedGo != null)
        {
            myEquipedGo.SetActive(index != -1);
            if (index != -1)
            {
                // Active skills show a 1-based slot number, so slot key 0 shows "1"; other skill
                // types show the image instead.
                if (mySkillInfo.ItemInfo.ItemType == Common.ItemType.ActiveSkill)
                {
                    myEquipedImage.SetActive(false);
                    myEquipedText.gameObject.SetActive(true);
                    myEquipedText.text = (index + 1).ToString();
                }
                else
                {
                    myEquipedImage.SetActive(true);
                    myEquipedText.gameObject.SetActive(false);
                }
            }
        }
    }

    public void SetEquipedMaskVisible(bool value)
    {
        myEquipedMask.SetActive(value);
    }
}
