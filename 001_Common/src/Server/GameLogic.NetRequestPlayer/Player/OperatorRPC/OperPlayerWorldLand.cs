/*
 * Sends a PLAYER_WORLD_LAND RPC using a PlayerStageLandRequest body. The response is ignored.
 */
using Common;
using UnityEngine;

public class OperPlayerWorldLand
{
    public static void DoOperation(long mapId, Vector3 pos)
    {
        PlayerStageLandRequest request = new PlayerStageLandRequest();
        request.MapId = mapId;
        request.Pos = pos;

        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_WORLD_LAND, request, (date, eData) =>
        {

        });
    }
}
