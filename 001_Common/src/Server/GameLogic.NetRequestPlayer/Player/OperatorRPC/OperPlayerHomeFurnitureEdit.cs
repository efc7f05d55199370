/*
 * Packs the furniture additions, removals and moves for one map into a single request and sends it
 * as one player RPC. When the reply arrives, the optional callback runs without seeing any reply
 * data.
 */
using System;
using System.Collections.Generic;
using Common;

public class OperPlayerHomeFurnitureEdit
{
    public static void DoOperation(long mapId, List<PlayerHomeFurnitureEditAddInfo> addInfos, List<PlayerHomeFurnitureEditRemoveInfo> removeInfos, List<PlayerHomeFurnitureEditMoveInfo> moveInfos, Action callback)
    {
        PlayerHomeFurnitureEditRequest request = new PlayerHomeFurnitureEditRequest();
        request.MapId = mapId;
        request.AddInfos = addInfos;
        request.RemoveInfos = removeInfos;
        request.MoveInfos = moveInfos;
        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_HOME_FURNITURE_EDIT, request, (date, eData) =>
        {
            // The callback may be null, in which case the reply is dropped; callers learn only
            // that a reply came.
            if (callback != null)
            {
                callback();
            }
        });
    }
}
