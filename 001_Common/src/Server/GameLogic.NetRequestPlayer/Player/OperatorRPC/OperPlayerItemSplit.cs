/*
 * Splits the items given as index-to-count pairs. On success the local removal uses the request's
 * own dictionary, tagged with source ItemSplit, rather than a server list, and then fires the
 * split event. The optional callback gets the code.
 */
using Common;
using System;
using System.Collections.Generic;

public class OperPlayerItemSplit
{
    public static void DoOperation(Dictionary<int, int> itemIndexDict, Action<int> callback = null)
    {
        PlayerItemSplitRequest request = new PlayerItemSplitRequest();
        request.ItemIndexDict = itemIndexDict;
        MyNetwork.Instance.PlayerRPC<PlayerItemSplitRequest>(ReqType.PLAYER_ITEM_SPLIT, request, (date, eData) =>
        {
            if (eData == 0)
            {
                MeManager.MainPlayer.RemoveItemByIndex(itemIndexDict, new AwardSourceData { SourceOperate = SourceOperate.ItemSplit });
                MyEventManager.FireOnItemSplit();
            }
            if (callback != null)
            {
                callback(eData);
            }
        });
    }
}
