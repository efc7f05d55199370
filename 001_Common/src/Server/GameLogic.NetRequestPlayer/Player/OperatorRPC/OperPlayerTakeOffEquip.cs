using System;
using Common;

public class OperPlayerTakeOffEquip
{
	public static void DoOperation(EquipPos pos, Action callback)
	{
		PlayerTakeOffEquipRequest request = new PlayerTakeOffEquipRequest();
		request.EquipPos = pos;
		MyNetwork.Instance.PlayerRPC<PlayerTakeOffEquipRequest>(2030, request, (date, eData) =>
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
