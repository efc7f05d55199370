/*
 * Asks the server to put skill index into a slot of the given kind. The local EquipSkill mirror
 * runs only on error code 0, but the callback, which takes no arguments, runs regardless.
 */
using System;
using Common;

public class OperPlayerEquipSkill
{
    public static void DoOperation(ItemType skillKind, int slot, int index, Action callback)
    {
        PlayerEquipSkillRequest request = new PlayerEquipSkillRequest();
        request.SkillKind = skillKind;
        request.Slot = slot;
        request.Index = index;
		MyNetwork.Instance.PlayerRPC<PlayerEquipSkillRequest>(ReqType.PLAYER_EQUIP_SKILL, request, (date, eData) =>
		{
			if (eData == 0)
			{
				MeManager.MainPlayer.EquipSkill(skillKind, slot, index);
			}
			if (callback != null)
			{
				callback();
			}
		});
    }
}
