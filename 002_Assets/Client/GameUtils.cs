using Common;

// 客户端的小工具
public static class GameUtils
{
    // 战斗角色的头像：自己用自己的头像，别的玩家用职业头像，怪物用怪物头像
    public static string GetCharacterIcon(GameCharacterComponent character)
    {
        if (character.Character == null)
        {
            return Formula.GetMonsterIcon(character.Entity.ClassId);
        }
        if (MeManager.MainPlayer != null && character.Character.PlayerId == MeManager.MainPlayer.Id)
        {
            return Formula.GetPlayerIcon(MeManager.MainPlayer.Icon);
        }
        return Formula.GetPlayerIcon(character.Character.Profession.ToString());
    }
}
