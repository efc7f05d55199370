/*
 * Reports a stop position on a map. The response is ignored and nothing changes locally.
 */
using Common;
using UnityEngine;

public class OperPlayerMapStop
{
    public static void DoOperation(long mapId, Vector3 stopPos)
    {
        PlayerMapStopRequest request = new PlayerMapStopRequest();
        request.MapId = mapId;
        request.StopPos = stopPos;

        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_MAP_STOP, request, (date, eData) =>
        {

        });
    }
}
