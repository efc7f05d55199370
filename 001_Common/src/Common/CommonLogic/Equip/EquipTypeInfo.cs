using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// One row of equip_type.csv, keyed by ItemType in EquipManager.
    /// </summary>
    public class EquipTypeInfo
    {
        /// <summary>
        /// 装备子类型
        /// </summary>
        public ItemType        ItemType;
        
        /// <summary>
        /// 限定部位
        /// </summary>
        public EquipPos EquipPos;

        /// <summary>
        /// 限定职业
        /// </summary>
        public List<Profession> Professions;
    }
}
