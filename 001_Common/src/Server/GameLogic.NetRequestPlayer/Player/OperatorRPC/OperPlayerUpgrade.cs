/*
 * Sends a null-bodied upgrade request. On error code 0 it raises Jingjie by one, then removes the
 * listed items. The callback receives the code.
 */
using System;
using Common;

public class OperPlayerUpgrade
{
	public static void DoOperation(Action<int> callback)
	{
		MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_UPGRADE, null, (date, eData) =>
		{
			if (eData == 0)
			{
				MeManager.MainPlayer.Jingjie += 1;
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
