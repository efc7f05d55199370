// Stand-in for the game's server: one client connection (the gate's session). It writes the frames of
// GodNetClient.NetCore.NetFrame; Server reads them on its own thread.
// Left out: handles per service (AAA, player manager, player): the stand-in is one service on one port.
using System;
using System.IO;
using System.Net.Sockets;
using Common;
using GodNetClient.NetCore;

namespace GameServer
{
    public class Connection
    {
        /// <summary>会话号，作 PlayerConnectMsg.Handle</summary>
        public readonly int Handle;
        public readonly TcpClient Tcp;
        public readonly NetworkStream Stream;
        /// <summary>PM_CONNECT 之后绑定的账号</summary>
        public Account Account;

        public Connection(int handle, TcpClient tcp)
        {
            Handle = handle;
            Tcp = tcp;
            Stream = tcp.GetStream();
        }

        public void Send(NetFrame frame)
        {
            byte[] bytes = frame.ToBytes();
            try
            {
                lock (Stream)
                {
                    Stream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // 对端已断开，由读线程收尾
                LogUtils.Info(string.Format("GameServer send to {0} failed, {1}", Handle, e.Message));
            }
        }

        public void Push(int msgType, MySerializable data)
        {
            Send(new NetFrame { Kind = FrameKind.Message, Key = msgType, Data = data });
        }

        /// <summary>不再发送；对端读完已发的帧后见到断开</summary>
        public void Shutdown()
        {
            try
            {
                Tcp.Client.Shutdown(SocketShutdown.Send);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
            }
        }

        public void Close()
        {
            Tcp.Close();
        }
    }
}
