using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// One row of player_jingjie.csv, keyed by Jingjie; a repeated Jingjie makes Init throw.
    /// </summary>
    public class PlayerJingjieInfo
    {
        /// <summary>
        /// 阶数
        /// </summary>
        public Jingjie Jingjie;
        /// <summary>
        /// 等级上限
        /// </summary>
        public int LevelLimit;
        /// <summary>
        /// 阶级突破道具，-1为不消耗，消耗类型请看TalentConsumeType
        /// id作为真正的物品id，数量作为百分比扣除
        /// 物品主宰属性0~100为扣固定量，101为扣1%，102为扣2%，.....，200为扣100%
        /// </summary>
        public Dictionary<int, int> Items;
        /// <summary>
        /// 主动技能等级上限
        /// </summary>
        public int SkillLevelLimit;
    }
}
