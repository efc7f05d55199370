/*
 * Takes off the equipment at pos. The local TakeoffEquip runs only on error code 0; the callback
 * runs regardless.
 */
using System;
using Common;

public class OperPlayerTakeOffEquip
{
	public static void DoOperation(EquipPos pos, Action callback)
	{
		PlayerTakeOffEquipRequest request = new PlayerTakeOffEquipRequest();
		request.EquipPos = pos;
		MyNetwork.Instance.PlayerRPC<PlayerTakeOffEquipRequest>(ReqType.PLAYER_TAKE_OFF_EQUIP, request, (date, eData) =>
		{
			if (eData == 0)
			{
				MeManager.MainPlayer.TakeoffEquip(pos);
			}
			if (callback != null)
			{
				callback();
			}
		});
	}
}
