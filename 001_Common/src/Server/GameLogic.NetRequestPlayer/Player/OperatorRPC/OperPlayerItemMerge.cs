/*
 * Merges amount items of itemId. On error code 0 it removes the items the response lists. The
 * callback is optional, defaults to null and runs regardless.
 */
using Common;
using System;

public class OperPlayerItemMerge
{
    public static void DoOperation(int itemId, int amount, Action callback = null)
    {
        PlayerItemMergeRequest request = new PlayerItemMergeRequest();
        request.ItemId = itemId;
        request.Amount = amount;
		MyNetwork.Instance.PlayerRPC<PlayerItemMergeRequest>(ReqType.PLAYER_ITEM_MERGE, request, (date, eData) =>
		{
			if (eData == 0)
			{
				PlayerRemoveItemsResponse response = date as PlayerRemoveItemsResponse;
                MeManager.MainPlayer.RemoveItemByIndex(response.Items, response.SourceData);
			}
			if (callback != null)
			{
				callback();
			}
		});
    }
}
