/*
 * Applies the login reply: syncs the client clock to the server time, stores the handle and player
 * on MeManager, then runs the player's client-side setup. Any exception, including a failed
 * payload cast, is logged and swallowed, leaving in place whatever was assigned before it.
 */
using System;
using GodNetClient.NetCore;
using Common;
/// <summary>
/// <备注> 玩家登录 </备注>
/// </summary>
public class MsgPlayerConnect
{
    /// <summary>
    /// <描述> 消息回调 </描述>
    /// </summary>
    /// <代码>msgKey = (int)MSG_GAME_TO_GATE.PLAYER_CONNECT</代码> 
    /// <代码>data is PlayerConnectMsg</代码>
    public static void OnMessage(NetMessage data)
    {
        LogUtils.Info("MsgPlayerConnect");
        try
        {
            PlayerConnectMsg msg = (PlayerConnectMsg)data.data;
            // A time of 0 or below skips the clock sync and only logs, and login handling
            // continues.
            if (msg.Time > 0)
            {
                TimeManager.Instance.HandleServerTime(msg.Time, false);
            }
            else
            {
                LogUtils.Error("MsgPlayerConnect server time is 0");
            }
            MeManager.Instance.PlayerHandle = msg.Handle;
            MeManager.Instance.Player = msg.Player;
            // Runs only after Player is assigned, since it is called through
            // MeManager.Instance.Player.
            MeManager.Instance.Player.ClientInit();
        }
        catch (Exception e)
        {
            LogUtils.Error(e);
        }
    }
}
