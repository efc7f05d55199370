/*
 * Requests an equipment upgrade by item index. On error code 0 it removes the consumed items,
 * raises UpgradeLevel by exactly one locally and fires the upgrade event. The callback runs only
 * on success.
 */
using System;
using Common;

public class OperPlayerEquipUpgrade
{
	public static void DoOperation(int itemIndex, Action callback)
	{
		IntData request = new IntData();
		request.Val = itemIndex;
		MyNetwork.Instance.PlayerRPC<IntData>(ReqType.PLAYER_EQUIP_UPGRADE, request, (date, eData) =>
		{
			if (eData == 0)
			{
				PlayerRemoveItemsResponse response = date as PlayerRemoveItemsResponse;
                MeManager.MainPlayer.RemoveItemByIndex(response.Items, response.SourceData);
				ItemParamEquip param = MeManager.MainPlayer.GetItem(itemIndex).GetParam<ItemParamEquip>();
				param.UpgradeLevel += 1;
                MyEventManager.FireOnEquipUpgrade(itemIndex);
				if (callback != null)
				{
					callback();
				}
			}
		});
	}
}
