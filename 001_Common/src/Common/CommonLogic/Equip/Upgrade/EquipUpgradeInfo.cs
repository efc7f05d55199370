namespace Common
{
    /// <summary>
    /// While equipment is at UpgradeLevel, its level cannot rise above LevelLimit.
    /// </summary>
    public class EquipUpgradeInfo
    {
        /// <summary>
        /// 须达到强化等级
        /// </summary>
        public int UpgradeLevel;
        /// <summary>
        /// 等级上限
        /// </summary>
        public int LevelLimit;
    }
}
