// Stand-in for the game's server: a TCP listener on the loopback address that answers each request
// (ReqType) with the handler of its dispatch table and pushes messages (MsgType) to the client,
// in the frames of GodNetClient.NetCore.NetFrame. Each connection is read on its own thread; requests
// are handled one at a time under one lock. Accounts and players live in memory and go with the process.
// Left out: the AAA / player-manager / gate split of the real server, its database, and any request
// that has no handler here (those come back with ErrCode.REQUEST_ERROR).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Common;
using GodNetClient.NetCore;
using ErrCode = Common.ErrCode;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>处理一个请求：返回错误码，回应放进 response</summary>
        public delegate int RpcHandler(Connection connection, MySerializable request, out MySerializable response);

        const string Ip = "127.0.0.1";

        private readonly object myLock = new object();
        private readonly Dictionary<int, RpcHandler> myHandlers;
        private readonly List<Connection> myConnections = new List<Connection>();
        private TcpListener myListener;
        private int myPort;
        private int myLastHandle;

        public Server()
        {
            myHandlers = new Dictionary<int, RpcHandler>
            {
                { ReqType.AAA_LOGIN, AAALogin },
                { ReqType.PM_CONNECT, PMConnect },
            };
            AddEquipHandlers();
            AddSkillHandlers();
            AddItemHandlers();
            AddStageHandlers();
            AddMapHandlers();
        }

        // 各组请求的处理函数在各自的文件里登记到 myHandlers
        partial void AddEquipHandlers();
        partial void AddSkillHandlers();
        partial void AddItemHandlers();
        partial void AddStageHandlers();
        partial void AddMapHandlers();

        /// <summary>在 127.0.0.1:port 上监听；配置须已载入（ServerBoot.Init）</summary>
        public void Start(int port)
        {
            myPort = port;
            // 服务器自己就是时间源：路径移动等动作按 TimeManager 计时
            TimeManager.Instance.HandleServerTime(TimeManager.Instance.GetClientRealtime());
            myListener = new TcpListener(IPAddress.Loopback, port);
            myListener.Start();
            Thread thread = new Thread(Accept);
            thread.IsBackground = true;
            thread.Start();
            LogUtils.Info(string.Format("GameServer listening on {0}:{1}", Ip, port));
        }

        public void Stop()
        {
            myListener.Stop();
            lock (myLock)
            {
                foreach (Connection connection in myConnections)
                {
                    connection.Close();
                }
                myConnections.Clear();
            }
        }

        /// <summary>玩家的账号（在内存里的那一份）</summary>
        public Account GetAccount(long playerId)
        {
            lock (myLock)
            {
                myPlayers.TryGetValue(playerId, out Account account);
                return account;
            }
        }

        /// <summary>断开玩家的连接，如同掉线</summary>
        public void Drop(long playerId)
        {
            lock (myLock)
            {
                Account account;
                if (myPlayers.TryGetValue(playerId, out account) && account.Connection != null)
                {
                    account.Connection.Close();
                }
            }
        }

        void Accept()
        {
            while (true)
            {
                TcpClient tcp;
                try
                {
                    tcp = myListener.AcceptTcpClient();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                tcp.NoDelay = true;
                Connection connection;
                lock (myLock)
                {
                    connection = new Connection(++myLastHandle, tcp);
                    myConnections.Add(connection);
                }
                Thread thread = new Thread(() => Read(connection));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        void Read(Connection connection)
        {
            while (true)
            {
                NetFrame frame;
                try
                {
                    frame = NetFrame.Read(connection.Stream);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    frame = null;
                }
                if (frame == null)
                {
                    break;
                }
                lock (myLock)
                {
                    Handle(connection, frame);
                }
            }
            lock (myLock)
            {
                Disconnected(connection);
            }
        }

        void Handle(Connection connection, NetFrame frame)
        {
            if (frame.Kind != FrameKind.Request)
            {
                LogUtils.Warn(string.Format("GameServer ignores frame kind {0}", frame.Kind));
                return;
            }
            NetFrame response = new NetFrame { Kind = FrameKind.Response, Key = frame.Key, Serial = frame.Serial };
            RpcHandler handler;
            if (!myHandlers.TryGetValue(frame.Key, out handler))
            {
                LogUtils.Warn(string.Format("GameServer unknown request {0}({1})", ReqType.ToString(frame.Key), frame.Key));
                response.ErrCode = ErrCode.REQUEST_ERROR;
            }
            else
            {
                try
                {
                    response.ErrCode = handler(connection, frame.Data, out response.Data);
                }
                catch (Exception e)
                {
                    LogUtils.Exception(string.Format("GameServer request {0} failed", ReqType.ToString(frame.Key)), e);
                    response.ErrCode = ErrCode.UNHANDLED_EXCEPTION;
                    response.Data = null;
                }
            }
            connection.Send(response);
        }

        void Disconnected(Connection connection)
        {
            connection.Close();
            myConnections.Remove(connection);
            Account account = connection.Account;
            if (account != null && account.Connection == connection)
            {
                LogUtils.Info(string.Format("GameServer player {0} offline", account.Player.Id));
                account.Connection = null;
            }
        }
    }
}
