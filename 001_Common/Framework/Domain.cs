// 经验表 level_exp 的列号
public enum Domain
{
    Level = 2,  // 技能等级
}
