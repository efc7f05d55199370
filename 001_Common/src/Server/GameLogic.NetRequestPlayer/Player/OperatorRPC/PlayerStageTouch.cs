/*
 * Sends map id and stage id in EntityId as a stage touch request. The response is ignored.
 */
using Common;

public class OperPlayerStageTouch
{
    public static void DoOperation(long mapId, int stageId)
    {
        PlayerStageTouchRequest request = new PlayerStageTouchRequest();
        request.MapId = mapId;
        request.EntityId = stageId;

        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_STAGE_TOUCH, request, (date, eData) =>
        {

        });
    }
}
