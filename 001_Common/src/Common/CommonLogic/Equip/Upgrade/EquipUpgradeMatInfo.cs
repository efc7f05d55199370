using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Materials spent to go from UpgradeLevel - 1 to UpgradeLevel for one equip item.
    /// </summary>
    public class EquipUpgradeMatInfo
    {
        /// <summary>
        /// 装备道具id
        /// </summary>
        public int EquipId;
        /// <summary>
        /// 升级后的等级
        /// </summary>
        public int UpgradeLevel;
        /// <summary>
        /// 消耗材料
        /// </summary>
        public Dictionary<int, int> Items;
    }
}
