/*
 * Asks to move from sourceMapId to a map of targetMapType. The reply is only logged, and the local
 * map state is not touched here.
 */
using Common;

public class OperPlayerSwitchMap
{
    public static void DoOperation(long sourceMapId, MapType targetMapType)
    {
        LogUtils.Info(string.Format("OperPlayerSwitchMap, sourceMapId:{0} targetMapType:{1}", sourceMapId, targetMapType));
        PlayerSwitchMapRequest request = new PlayerSwitchMapRequest();
        request.SourceMapId = sourceMapId;
        request.TargetMapType = targetMapType;
        MyNetwork.Instance.PlayerRPC(ReqType.PLAYER_SWITCH_MAP, request, (date, eData) =>
        {
            LogUtils.Info(string.Format("OperPlayerStartGame response, {0}", eData));
        });
    }
}
