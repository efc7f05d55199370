using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Chest-specific config, linked by ChestManager to the item with the same ClassId.
    /// </summary>
    public class ChestInfo : ItemPartInfo
    {
        /// <summary>
        /// 类型ID
        /// </summary>
        public int ClassId;
        
        /// <summary>
        /// 宝箱奖励id集合
        /// </summary>
        public List<int> RewardRules;
        
        /// <summary>
        /// 打开需要物品数量 0不表示不限制
        /// </summary>
        public List<int> OpenCounts;
    }
}
