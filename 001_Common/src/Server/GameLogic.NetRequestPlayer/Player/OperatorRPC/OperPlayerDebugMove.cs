/*
 * Builds a move request for one character in the current main game's container, sends it as a
 * player RPC, and only logs the reply's second argument.
 */
using Common;

public class OperPlayerDebugMove
{
    public static void DoOperation(int characterId, Pos2d targetPos)
    {
        PlayerDebugMoveRequest request = new PlayerDebugMoveRequest();
        request.GameId = MeManager.MainGame.Container.Id;
        request.CharacterId = characterId;
        request.TargetPos = targetPos;
        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_DEBUG_MOVE, request, (date, eData) =>
        {
            LogUtils.Info(string.Format("OperPlayerDebugMove response, {0}", eData));
        });
    }
}
