/*
 * Asks the server to level up the equipment at itemIndex with the given material counts. On error
 * code 0 it removes the consumed items the response lists, copies the new Level and Exp onto the
 * equipment's param and fires the level-up event. On any other code nothing changes and the
 * callback is not called.
 */
using System;
using System.Collections.Generic;
using Common;

public class OperPlayerEquipLevelUp
{
	public static void DoOperation(int itemIndex, Dictionary<int, int> materials, Action<int, int> callback)
	{
		PlayerEquipLevelUpRequest request = new PlayerEquipLevelUpRequest();
		request.EquipIndex = itemIndex;
		request.Materials = materials;
		MyNetwork.Instance.PlayerRPC<PlayerEquipLevelUpRequest>(ReqType.PLAYER_EQUIP_LEVEL_UP, request, (date, eData) =>
		{
			if (eData == 0)
			{
				PlayerEquipLevelUpResponse response = date as PlayerEquipLevelUpResponse;
				MeManager.MainPlayer.RemoveItemByIndex(response.RemoveItems.Items, response.RemoveItems.SourceData);
				ItemParamEquip param = MeManager.MainPlayer.GetItem(itemIndex).GetParam<ItemParamEquip>();
                // Captured before the overwrite so the callback can receive both values, for
                // example (3, 5).
                int oldLevel = param.Level;
				param.Level = response.Level;
				param.Exp = response.Exp;
                MyEventManager.FireOnEquipLevelUp(itemIndex);
				if (callback != null)
				{
                    callback(oldLevel, param.Level);
				}
			}
		});
	}
}
