/*
 * Wraps one NetClient behind a static instance so callers can connect, send RPCs and receive
 * pushed messages. Start registers the push handlers by message key. LateUpdate drains the
 * client's queue, so connection results, RPC replies and handlers all run there. Link and Unlink
 * replace or drop the connection, and the RPC methods all forward to the same Request.
 */
using System;
using Common;
using GodNetClient;

/// <summary>
/// 客户端网络入口：一条到服务器的连接（先 AAA，后玩家服务器），由 MyNetworkDriver 在帧循环里驱动，
/// 回应与推送都在 LateUpdate 里处理。
/// </summary>
public class MyNetwork
{
    public static MyNetwork Instance = new MyNetwork();

    /// <summary>
    /// Every Link reuses this client, so handlers registered once survive reconnects, while pending
    /// callbacks are answered on each switch.
    /// </summary>
    private NetClient myClient = new NetClient();

    public void Start()
    {
        RegisterMessages();
    }

    public void LateUpdate()
    {
        // Nothing queued by the client runs unless this is called.
        myClient.Update();
    }

    public void OnDestroy()
    {
        // Close queues ErrDisconnected for pending RPCs; those callbacks only run if LateUpdate is
        // called afterwards.
        myClient.Close();
    }

    public void OnApplicationQuit()
    {
        myClient.Close();
    }

    /// <summary>换一条连接：关掉旧连接再连 ip:port；连上后断开时调 onDisconnect</summary>
    public void Link(string ip, int port, Action<int> callback, Action onDisconnect)
    {
        // The callback receives ErrCode.Ok or ErrConnectFailed during a later LateUpdate. It is
        // never called if another Link or Unlink comes first.
        myClient.Connect(ip, port, callback, onDisconnect);
    }

    public void Unlink()
    {
        myClient.Close();
    }

    public void Rpc(int rpcId, MySerializable request, Action<MySerializable, int> callback)
    {
        // When not connected, the callback still runs on the next LateUpdate, with
        // ErrDisconnected.
        myClient.Request(rpcId, request, callback);
    }

    public void PlayerRPC<T>(int rpcId, T request, Action<MySerializable, int> callback) where T : MySerializable
    {
        // T only constrains the argument type; the call takes the same path as the other
        // overloads.
        Rpc(rpcId, request, callback);
    }

    public void PlayerRPC(int rpcId, MySerializable request, Action<MySerializable, int> callback)
    {
        Rpc(rpcId, request, callback);
    }

    public void PlayerManagerRpc(int rpcId, MySerializable request, Action<MySerializable, int> callback)
    {
        Rpc(rpcId, request, callback);
    }

    /// <summary>如同收到推送：交给 msgKey 的处理函数（战斗回放用）</summary>
    public void HandleMessage(int msgKey, MySerializable data)
    {
        myClient.HandleMessage(msgKey, data);
    }

    /// <summary>推送消息号 → Msg* 的处理函数</summary>
    private void RegisterMessages()
    {
        // Handlers are stored by key, so each key keeps one handler and a repeated key keeps the
        // last one. Pushed keys not listed here are logged and dropped.
        myClient.RegisterMessage(MsgType.PLAYER_CONNECT, MsgPlayerConnect.OnMessage);
        myClient.RegisterMessage(MsgType.PLAYER_AWARD, MsgPlayerAward.OnMessage);
        myClient.RegisterMessage(MsgType.PLAYER_KICK_OUT, MsgPlayerKickout.OnMessage);
        myClient.RegisterMessage(MsgType.PLAYER_BAG_CLEAR, MsgPlayerBagClear.OnMessage);
        myClient.RegisterMessage(MsgType.PLAYER_BAG_ITEM_ADD, MsgPlayerBagItemAdd.OnMessage);
        myClient.RegisterMessage(MsgType.PLAYER_BAG_ITEM_REMOVE, MsgPlayerBagItemRemove.OnMessage);
        myClient.RegisterMessage(MsgType.PLAYER_STAGE_COMPLETE, MsgPlayerStageComplete.OnMessage);
        myClient.RegisterMessage(MsgType.PLAYER_MAP_DATA_ADD, MsgPlayerMapDataAdd.OnMessage);
        myClient.RegisterMessage(MsgType.PLAYER_MAP_DATA_REMOVE, MsgPlayerMapDataRemove.OnMessage);
        myClient.RegisterMessage(MsgType.PLAYER_MAP_ACTIVE, MsgPlayerMapActive.OnMessage);
        myClient.RegisterMessage(MsgType.PLAYER_MAP_DEACTIVE, MsgPlayerMapDeactive.OnMessage);
        myClient.RegisterMessage(MsgType.PLAYER_TASK_UPDATE, MsgPlayerTaskUpdate.OnMessage);

        myClient.RegisterMessage(MsgType.GAME_DESTROY, MsgGameDestroy.OnMessage);
        myClient.RegisterMessage(MsgType.GAME_START, MsgGameStart.OnMessage);
        myClient.RegisterMessage(MsgType.GAME_ROUND, MsgGameRound.OnMessage);
        myClient.RegisterMessage(MsgType.PLAYER_GAME_RESULT, MsgPlayerGameResult.OnMessage);
        myClient.RegisterMessage(MsgType.GAME_PACK, MsgGamePack.OnMessage);
        myClient.RegisterMessage(MsgType.GAME_ENTITY_ADD, MsgGameEntityAdd.OnMessage);
        myClient.RegisterMessage(MsgType.GAME_ENTITY_REMOVE, MsgGameEntityRemove.OnMessage);
        myClient.RegisterMessage(MsgType.GAME_MODIFACTION_RUN, MsgGameModifactionRun.OnMessage);

        myClient.RegisterMessage(MsgType.MAP_START, MsgMapStart.OnMessage);
        myClient.RegisterMessage(MsgType.MAP_ENTITY_REMOVE, MsgMapEntityRemove.OnMessage);
        myClient.RegisterMessage(MsgType.MAP_ENTITY_ADD, MsgMapEntityAdd.OnMessage);
        myClient.RegisterMessage(MsgType.MAP_LEAVE, MsgMapLeave.OnMessage);
        myClient.RegisterMessage(MsgType.MAP_MODIFACTION_RUN, MsgMapModifactionRun.OnMessage);
    }
}
