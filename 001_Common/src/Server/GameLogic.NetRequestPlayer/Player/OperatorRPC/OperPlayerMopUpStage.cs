/*
 * Performs a stage sweep count times.
 */
using Common;
using System.Collections.Generic;

public class OperPlayerMopUpStage
{
    /// <summary>
    /// errCode is the server code; awardList is null whenever the response is not a
    /// PlayerMopUpStageResponse.
    /// </summary>
    public delegate void Callback(int errCode, List<PlayerAwardMsg> awardList);

    public static void DoOperation(int stageId, int count, Callback callback = null)
    {
        LogUtils.Info(string.Format("OperPlayerMopUpStage:{0} count:{1}", stageId, count));
        PlayerMopUpStageRequest request = new PlayerMopUpStageRequest();
        request.StageId = stageId;
        request.Count = count;

        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_MOP_UP_STAGE, request, (date, eData) =>
        {
            LogUtils.Info(string.Format("OperPlayerStartStage response, {0}", eData));
            // Local updates depend on the response type, not on eData, so they run whenever a
            // PlayerMopUpStageResponse arrives, whatever its code.
            PlayerMopUpStageResponse response = date as PlayerMopUpStageResponse;
            if(response != null)
            {
                foreach (var kv in response.StageCountDict)
                {
                    // Counts are added, not replaced. For example, a stored count of 3 plus a
                    // delta of 2 becomes 5.
                    MeManager.MainPlayer.SetStageCount(kv.Key, MeManager.MainPlayer.GetStageCount(kv.Key) + kv.Value);
                }
                MeManager.MainPlayer.RemoveItemByIndex(response.RemoveItemRep.Items, response.RemoveItemRep.SourceData);
                foreach (var awardData in response.AwardList)
                {
                    // Items are removed before the awards are applied, and each award batch
                    // carries its own source data.
                    MeManager.MainPlayer.Award(awardData.DataList, awardData.SourceData);
                }
            }

            if (callback != null)
            {
                callback(eData, response == null ? null : response.AwardList);
            }
        });
    }
}
