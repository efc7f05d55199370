/*
 * Battle helpers for filtering hit targets and picking a character's portrait icon.
 */
namespace Common
{
    public class GameUtils
    {
        /// <summary>
        /// Me compares the source id with the target entity's id, while Friend and Enemy compare
        /// only factions. All always matches, and any other value logs an error and matches
        /// nothing.
        /// </summary>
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

        // 战斗角色的头像：自己用自己的头像，别的玩家用职业头像，怪物用怪物头像
        public static string GetCharacterIcon(GameCharacterComponent character)
        {
            // No Character record means a monster, whose icon is keyed by the entity's class id.
            if (character.Character == null)
            {
                return Formula.GetMonsterIcon(character.Entity.ClassId);
            }
            // With no main player set, every player character gets its profession icon.
            if (MeManager.MainPlayer != null && character.Character.PlayerId == MeManager.MainPlayer.Id)
            {
                return Formula.GetPlayerIcon(MeManager.MainPlayer.Icon);
            }
            return Formula.GetPlayerIcon(character.Character.Profession.ToString());
        }
    }
}
