/*
 * Stores per-item equipment state, serialized with MessagePack by integer keys. It holds the
 * level, the exp carried within the current level, the upgrade level and one refine level per
 * refine slot.
 */
using System.Collections.Generic;

namespace Common
{
    [System.Serializable]
    [MessagePack.MessagePackObjectAttribute(false)]
    public class ItemParamEquip : ItemParam
    {
        /// <summary>
        /// 等级
        /// </summary>
        [MessagePack.KeyAttribute(0)]
        public int Level;
        
        /// <summary>
        /// 经验
        /// </summary>
        [MessagePack.KeyAttribute(1)]
        public int Exp;
        
        /// <summary>
        /// 强化等级 强化等级为1表示未强化,从1级开始
        /// </summary>
        [MessagePack.KeyAttribute(2)]
        public int UpgradeLevel;
        
        /// <summary>
        /// 精炼等级 精炼等级为1表示未精炼从1级开始
        /// </summary>
        [MessagePack.KeyAttribute(3)]
        public List<int> RefineLevel;

        /// <summary>
        /// 已精炼次数
        /// </summary>
        public int GetRefineTimes()
        {
            var times = 0;
            if (RefineLevel != null)
            {
                foreach (var refineLevel in RefineLevel)
                {
                    // Each slot starts at 1, so each one adds its level minus one. Example: [1, 3,
                    // 2] gives 0 + 2 + 1 = 3. A null list gives 0.
                    times += refineLevel - 1;
                }
            }
            return times;
        }

        /// <summary>
        /// 计算加经验后的等级和经验
        /// </summary>
        public (int, int) CalcNextLevelAndExp(int exp)
        {
            var level = Level;
            var totalExp = Exp + exp;
            // The level cap comes from the current UpgradeLevel. The loop spends each next level's
            // Exp while enough remains. Example: Level 1, Exp 30, add 100, cap 3, level 2 costs 80
            // and level 3 costs 120. The total is 130, which reaches level 2 with 50 left; 50 is
            // less than 120, so the result is (2, 50). Exp beyond the cap stays banked.
            var levelLimit = EquipUpgradeManager.Instance.GetUpgradeInfo(UpgradeLevel).LevelLimit;
            while (level < levelLimit)
            {
                var levelInfo = EquipLevelUpManager.Instance.GetLevelInfo(level + 1);
                if (levelInfo == null || totalExp < levelInfo.Exp)
                {
                    break;
                }
                level++;
                totalExp -= levelInfo.Exp;
            }
            return (level, totalExp);
        }
 
        /// <summary>
        /// 该道具可用的接口
        /// </summary>
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.ItemParamEquip;
        }
    }

}
