using System;
using System.Collections.Generic;
using Common;

// 离开战斗，之后服务器推 GAME_DESTROY
public class OperPlayerLeaveGame
{
    public static void DoOperation(long gameId)
    {
        LongData request = new LongData();
        request.Val = gameId;
        MyNetwork.Instance.PlayerRPC<LongData>(2016, request, (date, eData) =>
        {
            LogUtils.Info(string.Format("OperPlayerLeaveGame response, {0}", eData));
        });
    }
}

// 调试：把战斗里的角色移到某格
public class OperPlayerDebugMove
{
    public static void DoOperation(int characterId, Pos2d targetPos)
    {
        PlayerDebugMoveRequest request = new PlayerDebugMoveRequest();
        request.GameId = MeManager.MainGame.Container.Id;
        request.CharacterId = characterId;
        request.TargetPos = targetPos;
        MyNetwork.Instance.PlayerRPC(2903, request, (date, eData) =>
        {
            LogUtils.Info(string.Format("OperPlayerDebugMove response, {0}", eData));
        });
    }
}

// 保存家园里家具的摆放：新放的、收起的、挪动的
public class OperPlayerHomeFurnitureEdit
{
    public static void DoOperation(long mapId, List<PlayerHomeFurnitureEditAddInfo> addInfos, List<PlayerHomeFurnitureEditRemoveInfo> removeInfos, List<PlayerHomeFurnitureEditMoveInfo> moveInfos, Action callback)
    {
        PlayerHomeFurnitureEditRequest request = new PlayerHomeFurnitureEditRequest();
        request.MapId = mapId;
        request.AddInfos = addInfos;
        request.RemoveInfos = removeInfos;
        request.MoveInfos = moveInfos;
        MyNetwork.Instance.PlayerRPC(2018, request, (date, eData) =>
        {
            if (callback != null)
            {
                callback();
            }
        });
    }
}
