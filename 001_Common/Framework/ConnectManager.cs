/*
 * Runs login as a chain of network callbacks. Each step sets myStatus before it starts its request
 * and again when it succeeds. Any failure goes through Fail, which logs the step reached, unlinks
 * and passes the code to the caller's callback; success passes ErrCode.Ok. myStatus and the player
 * server details that Login writes into MeManager are the state shared between the steps and with
 * DoReconnect.
 */
using System;
using Common;

/// <summary>
/// 登录与连接：连 AAA（ChannelManager 的当前服务器）→ AAA_LOGIN 取玩家服务器地址与 cookie →
/// 连玩家服务器 → OperPMConnect；之后玩家数据由推送到达。断线重连只走后两步。
/// </summary>
public class ConnectManager
{
    public static ConnectManager Instance = new ConnectManager();

    /// <summary>登录成功后连接断开</summary>
    public event Action OnPlayerDisconnect;

    /// <summary>
    /// Fail logs this value, and HandleDisconnect checks it for Success to tell a lost player apart
    /// from a drop during setup.
    /// </summary>
    private ConnectStatus myStatus = ConnectStatus.NoneLink;

    public void DoLogin(string accountType, AuthInfo authInfo, DeviceData deviceData, Action<int> callback)
    {
        LogUtils.Info(string.Format("ConnectManager DoLogin, accountType:{0} account:{1}", accountType, authInfo.Account));
        myStatus = ConnectStatus.LinkAAA;
        ServerConfig server = ChannelManager.Instance.myCurrentServer;
        MyNetwork.Instance.Link(server.ip, server.port, (errCode) =>
        {
            if (errCode != ErrCode.Ok)
            {
                Fail(errCode, callback);
                return;
            }
            myStatus = ConnectStatus.AAALinked;
            Login(accountType, authInfo, deviceData, callback);
        }, HandleDisconnect);
    }

    public void DoReconnect(Action<int> callback)
    {
        LogUtils.Info("ConnectManager DoReconnect");
        // This skips AAA and relies on the address, player id and cookie that an earlier Login
        // stored in MeManager.
        LinkPlayer(ConnectStatus.ReConnectPlayer, callback);
    }

    public void UnlinkPlayer()
    {
        // The status is reset first, so if Unlink reports a disconnect, HandleDisconnect finds
        // NoneLink and does not raise OnPlayerDisconnect.
        myStatus = ConnectStatus.NoneLink;
        MyNetwork.Instance.Unlink();
    }

    private void Login(string accountType, AuthInfo authInfo, DeviceData deviceData, Action<int> callback)
    {
        myStatus = ConnectStatus.Login;
        AAALoginRequest request = new AAALoginRequest();
        request.AccountType = accountType;
        request.Version = VersionManager.Instance.Version;
        request.AuthInfo = authInfo;
        request.DeviceData = deviceData;
        MyNetwork.Instance.Rpc(ReqType.AAA_LOGIN, request, (data, errCode) =>
        {
            if (errCode != ErrCode.Ok)
            {
                Fail(errCode, callback);
                return;
            }
            AAALoginResponse response = data as AAALoginResponse;
            MeManager.Instance.PlayerServerIp = response.Ip;
            MeManager.Instance.PlayerServerPort = response.Port;
            MeManager.Instance.PlayerManagerHandle = response.Handle;
            MeManager.Instance.PlayerId = response.PlayerId;
            MeManager.Instance.PlayerCookie = response.Cookie;
            myStatus = ConnectStatus.LoginComplete;
            LinkPlayer(ConnectStatus.ConnectPlayer, callback);
        });
    }

    /// <summary>
    /// connectStatus is ConnectPlayer after a fresh login and ReConnectPlayer from DoReconnect. It
    /// only changes the status held while OperPMConnect runs, which then shows in Fail's log.
    /// </summary>
    private void LinkPlayer(ConnectStatus connectStatus, Action<int> callback)
    {
        myStatus = ConnectStatus.LinkPlayer;
        MyNetwork.Instance.Link(MeManager.Instance.PlayerServerIp, MeManager.Instance.PlayerServerPort, (errCode) =>
        {
            if (errCode != ErrCode.Ok)
            {
                Fail(errCode, callback);
                return;
            }
            myStatus = ConnectStatus.PlayerLinked;
            ConnectPlayer(connectStatus, callback);
        }, HandleDisconnect);
    }

    private void ConnectPlayer(ConnectStatus connectStatus, Action<int> callback)
    {
        myStatus = connectStatus;
        OperPMConnect.DoOperation(MeManager.Instance.PlayerId, MeManager.Instance.PlayerCookie, VersionManager.Instance.Version, (errCode) =>
        {
            if (errCode != ErrCode.Ok)
            {
                Fail(errCode, callback);
                return;
            }
            myStatus = ConnectStatus.Success;
            callback(errCode);
        });
    }

    private void Fail(int errCode, Action<int> callback)
    {
        // This is logged before UnlinkPlayer resets myStatus, so the message names the step that
        // failed.
        LogUtils.Info(string.Format("ConnectManager failed at {0}, errCode:{1}", myStatus, errCode));
        UnlinkPlayer();
        callback(errCode);
    }

    private void HandleDisconnect()
    {
        // Read before the reset: only a drop after a completed connect counts as a lost player.
        bool playerLost = myStatus == ConnectStatus.Success;
        LogUtils.Info(string.Format("ConnectManager disconnected at {0}", myStatus));
        myStatus = ConnectStatus.NoneLink;
        if (playerLost && OnPlayerDisconnect != null)
        {
            OnPlayerDisconnect();
        }
    }
}
