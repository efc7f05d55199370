using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Equipment config linked by EquipManager to the item with the same ClassId.
    /// </summary>
    public class EquipInfo : ItemPartInfo
    {
        /// <summary>
        /// 类型ID
        /// </summary>
        public int ClassId;
        
        /// <summary>
        /// 玩家装备的外观部位
        /// 防具/头饰 (1)头盔 (2)头带 (3)头饰 (4)帽子
        /// </summary>
        public List<PlayerViewPart> ViewParts;
        
        /// <summary>
        /// 主属性类型
        /// </summary>
        public PropType MainPropType;
        /// <summary>
        /// 主属性值id
        /// </summary>
        public int MainPropId;
        /// <summary>
        /// 主属性提升值id 为0表示不可提升强化
        /// </summary>
        public int MainUpgradePropId;
        /// <summary>
        /// 副属性类型
        /// </summary>
        public PropType SecPropType;
        /// <summary>
        /// 副属性值id
        /// </summary>
        public int SecPropId;
        /// <summary>
        /// 副属性提升值id 为0表示不可提升强化
        /// </summary>
        public int SecUpgradePropId;
        /// <summary>
        /// 精炼属性类型 个数表示最大精炼次数
        /// </summary>
        public List<PropType> RefinePropTypes;
        /// <summary>
        /// 精炼属性值id可为0
        /// </summary>
        public int RefinePropId;

        /// <summary>
        /// 装备子类型
        /// </summary>
        public EquipTypeInfo TypeInfo;

        public bool CanRefine
        {
            // The count of refine prop types is the maximum number of refines; an empty list means
            // the equipment cannot be refined.
            get { return RefinePropTypes.Count != 0; }
        }

        public override void GenerateItemParams(ItemData item)
        {
            // Existing equip params are kept, so a repeat call never resets level or refine
            // progress.
            if (item.ExistParam(typeof(ItemParamEquip)))
            {
                return;
            }
            
            var paramEquip = new ItemParamEquip();
            // New equipment starts at level 1 with 0 exp and upgrade level 1, which means not
            // upgraded.
            paramEquip.Level = 1;
            paramEquip.Exp = 0;
            paramEquip.UpgradeLevel = 1;
            // 精炼等级
            paramEquip.RefineLevel = new List<int>();
            // One refine level per refine prop type, each starting at 1, which means not refined.
            for (int i = 0; i < RefinePropTypes.Count; i++)
            {
                paramEquip.RefineLevel.Add(1);
            }
            item.AddParam(paramEquip);
        }
    }
}
