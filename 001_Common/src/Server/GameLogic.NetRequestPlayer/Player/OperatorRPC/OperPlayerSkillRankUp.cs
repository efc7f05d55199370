/*
 * Ranks up a skill by id. On error code 0 it removes the listed items and computes the new rank
 * locally with Formula.CalcPlayerSkillNextRank rather than reading it from the response, then
 * fires the event by item index. The callback runs regardless.
 */
using Common;
using System;

public class OperPlayerSkillRankUp
{
    public static void DoOperation(int skillId, Action callback)
    {
        IntData request = new IntData();
        request.Val = skillId;
        MyNetwork.Instance.PlayerRPC<IntData>(ReqType.PLAYER_SKILL_RANK_UP, request, (date, eData) =>
        {
            if (eData == 0)
            {
                PlayerRemoveItemsResponse response = date as PlayerRemoveItemsResponse;
                MeManager.MainPlayer.RemoveItemByIndex(response.Items, response.SourceData);
                ItemParamSkill item = MeManager.MainPlayer.GetPlayerSkillData(skillId);
                item.Rank = Formula.CalcPlayerSkillNextRank(item.Rank);
                MyEventManager.FireOnSkillRankUp(MeManager.MainPlayer.GetItemById(skillId).ItemIndex);
            }
            if (callback != null)
            {
                callback();
            }
        });
    }
}
