/*
 * Levels up a skill by id and, on error code 0, applies the result locally.
 */
using Common;
using System;

public class OperPlayerSkillLevelUp
{
    public static void DoOperation(int skillId, Action callback)
    {
        PlayerSkillLevelUpRequest request = new PlayerSkillLevelUpRequest();
        request.SkillId = skillId;
        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_SKILL_LEVEL_UP, request, (date, eData) =>
        {
            if (eData == 0)
            {
                PlayerSkillLevelUpResponse response = date as PlayerSkillLevelUpResponse;
                // A null RemoveItems means there is nothing to take away, so the removal is
                // skipped.
                if(response.RemoveItems != null)
                {
                    MeManager.MainPlayer.RemoveItemByIndex(response.RemoveItems.Items, response.RemoveItems.SourceData);
                }
                // The skill is looked up by id, but the level-up event is fired with its item
                // index. The callback runs only on success.
                ItemData item = MeManager.MainPlayer.GetItemById(skillId);
                ItemParamSkill itemParam = item.GetParam<ItemParamSkill>();
                itemParam.Level = response.Level;
                MyEventManager.FireOnSkillLevelUp(item.ItemIndex);
                if (callback != null)
                {
                    callback();
                }
            }
        });
    }
}
