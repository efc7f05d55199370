/*
 * Starts a stage by id and logs both the request and the reply.
 */
using Common;

public class OperPlayerStartStage
{
    public delegate void Callback(int errCode);
    public static void DoOperation(int stageId, Callback callback = null)
    {
        LogUtils.Info("OperPlayerStartStage:" + stageId);
        PlayerStartStageRequest request = new PlayerStartStageRequest();
        request.StageId = stageId;

        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_START_STAGE, request, (date, eData) =>
        {
            LogUtils.Info(string.Format("OperPlayerStartStage response, {0}", eData));
            // Item removal depends only on the response being a PlayerRemoveItemsResponse, not on
            // eData. The optional callback always receives the code.
            PlayerRemoveItemsResponse response = date as PlayerRemoveItemsResponse;
            if (response != null)
            {
                MeManager.MainPlayer.RemoveItemByIndex(response.Items, response.SourceData);
            }

            if (callback != null)
            {
                callback(eData);
            }
        });
    }
}
