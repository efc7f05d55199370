/*
 * Wraps the game id in a LongData, sends it as one player RPC, and only logs the reply.
 */
using Common;

public class OperPlayerLeaveGame
{
    public static void DoOperation(long gameId)
    {
        LongData request = new LongData();
        request.Val = gameId;
        MyNetwork.Instance.PlayerRPC<LongData>(ReqType.PLAYER_LEAVE_GAME, request, (date, eData) =>
        {
            LogUtils.Info(string.Format("OperPlayerLeaveGame response, {0}", eData));
        });
    }
}
