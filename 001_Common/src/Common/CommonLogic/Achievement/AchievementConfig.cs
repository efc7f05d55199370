using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 成就配置
    /// </summary>
    public class AchievementInfo
    {
        /// <summary>
        /// 唯一ID
        /// </summary>
        public int Id;
        /// <summary>
        /// 成就组ID
        /// </summary>
        public int GroupId;
        /// <summary>
        /// 成就描述
        /// </summary>
        public string Desc;
        /// <summary>
        /// 成就类型
        /// </summary>
        public AchievementType AchievementType;
        /// <summary>
        /// 任务类型ID
        /// </summary>
        public int TaskClassId;
        /// <summary>
        /// 完成次数
        /// </summary>
        public int CompleteTimes;
        /// <summary>
        /// 奖励
        /// </summary>
        public Dictionary<int, int> Reward;
        
        /// <summary>
        /// 获取成就状态
        /// </summary>
        public AchievementState GetState(Player player)
        {
            // 获取成就状态
            TaskData task = player.Tasks.Find(t => t.TaskClassId == TaskClassId);
            // A player with no record for this task is still Processing, as is one whose completed
            // count is below CompleteTimes.
            if (task == null || task.CompletedTimes < CompleteTimes)
            {
                return AchievementState.Processing;
            }
            
            // The claimed check runs only after completion is confirmed, so Received also requires
            // the task to still meet CompleteTimes.
            if (player.AchievementRewards.Contains(Id))
            {
                return AchievementState.Received;
            }

            return AchievementState.Completed;
        }
    }
}
