using GodNetClient.NetCore;
using Common;
/// <summary>
/// <备注> 游戏开始 </备注>
/// </summary>
public class MsgGameStart
{
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.GAME_START</代码> 
    /// <代码>data is GameStartMsg</代码>
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgGameStart");
        GameStartMsg msg = (GameStartMsg)data.data;
        // The game is bound and started before it is published through MeManager.
        msg.Game.BindInfos();
        msg.Game.Start();
        // Result and faction are set before Game, so both are current once the new game is
        // assigned.
        MeManager.Instance.GameResult = null;
        MeManager.Instance.GameFaction = msg.Faction;
        MeManager.Instance.Game = msg.Game.RootEntity.GetComponent<GameComponent>();
    }
}
