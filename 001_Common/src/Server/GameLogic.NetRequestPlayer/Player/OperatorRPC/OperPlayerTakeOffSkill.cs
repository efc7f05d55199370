/*
 * Removes the skill in slot of skillKind. The local TakeOffSkill mirror runs only on error code 0,
 * while the callback always runs.
 */
using System;
using Common;

public class OperPlayerTakeOffSkill
{
	public static void DoOperation(ItemType skillKind, int slot, Action callback)
	{
		PlayerTakeOffSkillRequest request = new PlayerTakeOffSkillRequest();
		request.SkillKind = skillKind;
		request.Slot = slot;
		MyNetwork.Instance.PlayerRPC<PlayerTakeOffSkillRequest>(ReqType.PLAYER_TAKE_OFF_SKILL, request, (date, eData) =>
		{
			if (eData == 0)
			{
				MeManager.MainPlayer.TakeOffSkill(skillKind, slot);
			}
			if (callback != null)
			{
				callback();
			}
		});
	}
}
