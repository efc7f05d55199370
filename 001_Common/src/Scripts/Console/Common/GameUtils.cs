namespace Common
{
    public class GameUtils
    {
        public static bool CheckTargetType(SourceInfo sourceInfo, HitTargetType targetType, BattleComponent target)
        {
            switch (targetType)
            {
                case HitTargetType.Me:
                    return sourceInfo.Id == target.Entity.Id;
                case HitTargetType.Friend:
                    return sourceInfo.Faction == target.Faction;
                case HitTargetType.Enemy:
                    return sourceInfo.Faction != target.Faction;
                case HitTargetType.All:
                    return true;
                default:
                    LogUtils.Error("TargetType not supported:" + targetType);
                    return false;
            }
        }
    }
}
