// 经验表 level_exp 的列号
public enum Domain
{
    Level = Common.LevelExpManager.PLAYER_SKILL_LEVEL_UP_ID,  // 技能等级
}
