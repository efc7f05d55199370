/*
 * Sends map id, stage id in EntityId and position. The response and error code are ignored and
 * nothing changes locally.
 */
using Common;
using UnityEngine;

public class OperPlayerStageStage
{
    public static void DoOperation(long mapId, int stageId, Vector3 pos)
    {
        PlayerStageStageRequest request = new PlayerStageStageRequest();
        request.MapId = mapId;
        request.EntityId = stageId;
        request.Pos = pos;
        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_STAGE_STAGE, request, (date, eData) =>
        {

        });
    }
}
