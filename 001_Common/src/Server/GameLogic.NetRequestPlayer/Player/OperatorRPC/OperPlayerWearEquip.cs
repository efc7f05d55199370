/*
 * Wears item index at pos. The local WearEquip runs only on error code 0; the callback runs
 * regardless.
 */
using System;
using Common;

public class OperPlayerWearEquip
{
	public static void DoOperation(EquipPos pos, int index, Action callback)
	{
		PlayerWearEquipRequest request = new PlayerWearEquipRequest();
		request.EquipPos = pos;
		request.Index = index;
		MyNetwork.Instance.PlayerRPC<PlayerWearEquipRequest>(ReqType.PLAYER_WEAR_EQUIP, request, (date, eData) =>
		{
			if (eData == 0)
			{
				MeManager.MainPlayer.WearEquip(pos, index);
			}
			if (callback != null)
			{
				callback();
			}
		});
	}
}
