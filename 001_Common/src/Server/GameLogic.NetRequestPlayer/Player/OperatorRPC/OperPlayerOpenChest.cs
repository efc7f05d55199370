/*
 * Opens openCount chests of chestId, paying with costItemId. On error code 0 it removes the items
 * listed in the response. The callback receives the code either way.
 */
using Common;
using System;

public class OperPlayerOpenChest
{
    public static void DoOperation(int chestId, int openCount, int costItemId, Action<int> callback)
    {
        PlayerOpenChestRequest request = new PlayerOpenChestRequest();
        request.ChestId = chestId;
        request.OpenCount = openCount;
        request.CostItemId = costItemId;
        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_OPEN_CHEST, request, (date, eData) =>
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
