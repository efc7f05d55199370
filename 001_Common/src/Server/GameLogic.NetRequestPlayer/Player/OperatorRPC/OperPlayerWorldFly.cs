/*
 * Sends a fly request for a map position. The response is ignored.
 */
using Common;
using UnityEngine;

public class OperPlayerWorldFly
{
    public static void DoOperation(long mapId, Vector3 pos)
    {
        PlayerWorldFlyRequest request = new PlayerWorldFlyRequest();
        request.MapId = mapId;
        request.Pos = pos;

        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_WORLD_FLY, request, (date, eData) =>
        {

        });
    }
}
