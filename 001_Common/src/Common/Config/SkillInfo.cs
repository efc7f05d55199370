/*
 * Skill configuration: ItemParamSkill is a MessagePack-serialised item parameter with a level and
 * rank, SkillInfo extends ItemPartInfo with skill data, and SkillManager loads the skill CSV,
 * links each SkillInfo with the item of the same ClassId and groups skills by that item's
 * ItemType. GenerateItemParams gives an item a single ItemParamSkill if it has none yet.
 * ItemManager must be initialised before SkillManager.Init.
 */
using System.Collections.Generic;
using MyCommon;
using MessagePack;
using MyUtils;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 技能的重载参数
    /// </summary>
    [System.Serializable]
    [MessagePackObject]
    public class ItemParamSkill : ItemParam
    {
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.ItemParamSkill;
        }

        /// <summary>
        /// Key indices fix each field's slot in the MessagePack data, so changing or reusing an
        /// index breaks reading data written earlier.
        /// </summary>
        [Key(0)]
        public int Level = 1;

        [Key(1)]
        public int Rank = 1;
    }

    public class SkillInfo : ItemPartInfo
    {
        public int ClassId;
        public int EcEntityId;//技能数值实体的表现
        public int PassivePropId;
        public Dictionary<PropType, int> PassivePropFactors;
        public List<int> PassiveStatusIdList;
        [Tooltip("需要显示在属性列表中的技能、状态")]
        public List<int> ViewPropEntities;
        [Tooltip("显示属性黑名单，列出需要隐藏的属性")]
        public List<string> ViewPropBlackList;

        public override void GenerateItemParams(ItemData item)
        {
            // Returning early keeps a repeated call from adding a second skill param or resetting
            // an existing Level.
            if (item.ExistParam(typeof(ItemParamSkill)))
            {
                return;
            }

            var itemParam = new ItemParamSkill();
            itemParam.Level = 1;
            // New params start at level 1 and copy the rank from the item's own info.
            itemParam.Rank = item.Info.Rank;
            item.AddParam(itemParam);
        }
    }

    public class SkillManager
    {
        public static SkillManager Instance = new SkillManager();

        const string CsvFile = "Config/skill.csv";

        public const int SKILL_PIECE_OFFSET = 2000;

        Dictionary<int, SkillInfo> InfoDict = new Dictionary<int, SkillInfo>();
        Dictionary<ItemType, List<SkillInfo>> SkillKind2Info = new Dictionary<ItemType, List<SkillInfo>>();

        public void Init()
        {
            InfoDict.Clear();
            foreach (var info in CsvUtils.Dict2ObjList<SkillInfo>(CsvUtils.OpenCSVList(CsvFile)))
            {
                InfoDict.Add(info.ClassId, info);

                // An item with the same ClassId must exist: its ItemType is read with no null
                // check.
                var itemInfo = ItemManager.Instance.GetInfo(info.ClassId);
                if (!SkillKind2Info.TryGetValue(itemInfo.ItemType, out List<SkillInfo> skills))
                {
                    skills = new List<SkillInfo>();
                    SkillKind2Info.Add(itemInfo.ItemType, skills);
                }
                skills.Add(info);

                // Links are set both ways so holders of either the item info or the skill info can
                // reach the other.
                itemInfo.PartInfo = info;
                info.ItemInfo = itemInfo;
            }
        }

        public SkillInfo GetInfo(int classId)
        {
            SkillInfo info = null;
            InfoDict.TryGetValue(classId, out info);
            return info;
        }

        public List<SkillInfo> GetSkillsByKind(ItemType skillKind)
        {
            // Returns null, not an empty list, for a kind with no skills.
            SkillKind2Info.TryGetValue(skillKind, out List<SkillInfo> skills);
            return skills;
        }
    }
}
