/*
 * Merges a skill by id. On error code 0 it removes the items the response lists. The callback
 * receives the code either way.
 */
using Common;
using System;

public class OperPlayerSkillMerge
{
	public static void DoOperation(int skillId, Action<int> callback)
	{
		IntData request = new IntData();
		request.Val = skillId;
		MyNetwork.Instance.PlayerRPC<IntData>(ReqType.PLAYER_SKILL_MERGE, request, (date, eData) =>
		{
			if (eData == 0)
			{
				PlayerRemoveItemsResponse response = date as PlayerRemoveItemsResponse;
                MeManager.MainPlayer.RemoveItemByIndex(response.Items, response.SourceData);
			}
			if (callback != null)
			{
				callback(eData);
			}
		});
	}
}
