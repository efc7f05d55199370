/*
 * Sends map id, stage id in EntityId and position as a stage battle request. The response and
 * error code are ignored.
 */
using Common;
using UnityEngine;

public class OperPlayerStageBattle
{
    public static void DoOperation(long mapId, int stageId, Vector3 pos)
    {
        PlayerStageBattleRequest request = new PlayerStageBattleRequest();
        request.MapId = mapId;
        request.EntityId = stageId;
        request.Pos = pos;

        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_STAGE_BATTLE, request, (date, eData) =>
        {

        });
    }
}
