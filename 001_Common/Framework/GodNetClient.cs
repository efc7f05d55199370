/*
 * Sends and receives length-prefixed binary frames over TCP, and turns them into RPC replies and
 * pushed messages. NetClient.Connect starts a background thread for each connection. That thread
 * connects, then loops on NetFrame.Read, wrapping each outcome as an action on a concurrent queue.
 * Update drains the queue on its caller's thread, so connection results, replies and pushed
 * messages all run inside Update. Request assigns a serial, stores its callback and writes a frame
 * built by ToBytes; a Response frame carrying that serial later removes and fires the callback.
 * Every payload goes through the shared NetMessageRegister.Instance, whose serializer must be set
 * first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Common;
using GodNetClient.NetCore;

namespace GodNetClient
{
    public class NetMessageRegister
    {
        /// <summary>
        /// Single shared instance that NetFrame uses for every body. SetupSerializer must run
        /// before the first frame is written or read, since both conversions call through
        /// mySerializer.
        /// </summary>
        public static NetMessageRegister Instance = new NetMessageRegister();

        private GFrameCore.NetMessageSerializer mySerializer;

        public void SetupSerializer(GFrameCore.NetMessageSerializer serializer)
        {
            mySerializer = serializer;
        }

        /// <summary>key 为消息号；消息体的类型由操作码自描述</summary>
        public ArraySegment<byte> Serialize(int key, MySerializable obj)
        {
            return mySerializer.Serialize(obj);
        }

        public object Deserialize(int key, ArraySegment<byte> data)
        {
            return mySerializer.Deserialize(data);
        }
    }
}

namespace GodNetClient.NetCore
{
    public class ErrCode
    {
        public const int Ok = 0;
        public const int ErrUnknown = 1;
        public const int ErrVersionNotMatch = 2;
        public const int ErrVersionIsOld = 3;
        /// <summary>连不上服务器</summary>
        public const int ErrConnectFailed = 7;
        /// <summary>连接已断开，请求没有回应</summary>
        public const int ErrDisconnected = 11;
    }

    public class NetMessage
    {
        public int msgKey;
        public object data;
    }
}

namespace GodNetClient.NetCore
{
    /// <summary>帧的种类</summary>
    public enum FrameKind : byte
    {
        Request = 1,
        Response = 2,
        Message = 3,
    }

    /// <summary>
    /// 一帧：长度(4，不含自身) 种类(1) 消息号(4) 请求号(4) 错误码(4) 消息体，整数为小端。
    /// 消息号：请求与回应为 ReqType，推送为 MsgType；请求号：回应带回请求的号，推送为 0。
    /// 消息体为 NetMessageRegister 的序列化结果（2 字节操作码 + MessagePack），空对象也写操作码 0。
    /// </summary>
    public class NetFrame
    {
        /// <summary>
        /// 13 header bytes after the length prefix: kind 1 + key 4 + serial 4 + error code 4. The
        /// 4-byte prefix itself is not counted.
        /// </summary>
        const int HeadSize = 13;

        public FrameKind Kind;
        public int Key;
        public int Serial;
        public int ErrCode;
        public MySerializable Data;

        public byte[] ToBytes()
        {
            ArraySegment<byte> body = NetMessageRegister.Instance.Serialize(Key, Data);
            // Worked layout: a 5-byte body gives a length field of 18 and a 22-byte array, with
            // the body starting at offset 17.
            byte[] bytes = new byte[4 + HeadSize + body.Count];
            Array.Copy(BitConverter.GetBytes(HeadSize + body.Count), 0, bytes, 0, 4);
            bytes[4] = (byte)Kind;
            Array.Copy(BitConverter.GetBytes(Key), 0, bytes, 5, 4);
            Array.Copy(BitConverter.GetBytes(Serial), 0, bytes, 9, 4);
            Array.Copy(BitConverter.GetBytes(ErrCode), 0, bytes, 13, 4);
            Array.Copy(body.Array, body.Offset, bytes, 4 + HeadSize, body.Count);
            return bytes;
        }

        /// <summary>读一帧；对端关闭时为 null</summary>
        public static NetFrame Read(Stream stream)
        {
            BinaryReader reader = new BinaryReader(stream);
            // ReadBytes returns fewer bytes than asked only when the stream ends, so a short
            // prefix or a short frame means the peer closed. Offsets below are relative to the
            // frame after the 4-byte prefix.
            byte[] bytes = reader.ReadBytes(4);
            if (bytes.Length < 4)
            {
                return null;
            }
            int length = BitConverter.ToInt32(bytes, 0);
            bytes = reader.ReadBytes(length);
            if (bytes.Length < length)
            {
                return null;
            }
            NetFrame frame = new NetFrame();
            frame.Kind = (FrameKind)bytes[0];
            frame.Key = BitConverter.ToInt32(bytes, 1);
            frame.Serial = BitConverter.ToInt32(bytes, 5);
            frame.ErrCode = BitConverter.ToInt32(bytes, 9);
            // A frame of exactly HeadSize bytes has no body and keeps Data null; a deserialized
            // object that is not MySerializable also leaves Data null through the as cast.
            if (length > HeadSize)
            {
                frame.Data = NetMessageRegister.Instance.Deserialize(frame.Key, new ArraySegment<byte>(bytes, HeadSize, length - HeadSize)) as MySerializable;
            }
            return frame;
        }
    }
}

namespace GodNetClient
{
    /// <summary>
    /// TCP 客户端：连接，RPC（请求号对回调，回应带错误码），推送按消息号分发到注册的处理函数。
    /// 收包在后台线程，回调与推送处理都排进队列，由 Update 在帧循环里执行。
    /// </summary>
    public class NetClient
    {
        /// <summary>一次连接；旧连接的事件到达时它已不是 myLink，直接丢弃</summary>
        class Link
        {
            public TcpClient Tcp = new TcpClient();
            public NetworkStream Stream;
            public Action OnDisconnect;
        }

        /// <summary>
        /// The current connection. Queued actions compare their own Link against it, so events from
        /// a replaced or closed link are dropped. Null after Close or a failed connect.
        /// </summary>
        private Link myLink;
        /// <summary>
        /// Incremented before use, so the first request gets serial 1 and 0 is never handed out.
        /// </summary>
        private int mySerial;
        /// <summary>
        /// Pending RPC callbacks keyed by serial. Entries leave when a matching Response is
        /// dispatched or when FailCallbacks empties the table.
        /// </summary>
        private readonly Dictionary<int, Action<MySerializable, int>> myCallbacks = new Dictionary<int, Action<MySerializable, int>>();
        private readonly Dictionary<int, Action<NetMessage>> myHandlers = new Dictionary<int, Action<NetMessage>>();
        /// <summary>
        /// Filled by the receive threads and by Close and Request; drained only by Update.
        /// </summary>
        private readonly ConcurrentQueue<Action> myActions = new ConcurrentQueue<Action>();

        public void RegisterMessage(int msgKey, Action<NetMessage> handler)
        {
            // A second registration for the same key replaces the first.
            myHandlers[msgKey] = handler;
        }

        /// <summary>先关掉旧连接再连 ip:port；callback 得 Ok 或 ErrConnectFailed。连上后对端断开时调 onDisconnect，Close 不调</summary>
        public void Connect(string ip, int port, Action<int> callback, Action onDisconnect)
        {
            // Closing first answers the previous link's pending requests and detaches it, so its
            // late events are ignored.
            Close();
            Link link = new Link();
            link.OnDisconnect = onDisconnect;
            // myLink is set now, but Stream stays null until the connected action runs in Update;
            // a Request made before then gets ErrDisconnected.
            myLink = link;
            Thread thread = new Thread(() => Run(link, ip, port, callback));
            thread.IsBackground = true;
            thread.Start();
        }

        public void Close()
        {
            Link link = myLink;
            if (link == null)
            {
                return;
            }
            myLink = null;
            // Closing the TcpClient makes the reader thread's Read fail and exit. Its disconnect
            // action then finds myLink changed and skips onDisconnect.
            link.Tcp.Close();
            FailCallbacks();
        }

        public void Request(int key, MySerializable request, Action<MySerializable, int> callback)
        {
            if (myLink == null || myLink.Stream == null)
            {
                // Even an immediate failure goes through the queue, so the callback runs in a
                // later Update and never inside Request.
                myActions.Enqueue(() => callback(null, NetCore.ErrCode.ErrDisconnected));
                return;
            }
            int serial = ++mySerial;
            // The callback stays registered even if the write below fails, and is answered with
            // ErrDisconnected once the link is closed.
            myCallbacks[serial] = callback;
            NetFrame frame = new NetFrame { Kind = FrameKind.Request, Key = key, Serial = serial, Data = request };
            byte[] bytes = frame.ToBytes();
            try
            {
                myLink.Stream.Write(bytes, 0, bytes.Length);
            }
            catch (IOException e)
            {
                // 断开由收包线程发现，届时回调得 ErrDisconnected
                LogUtils.Warn($"NetClient send {ReqType.ToString(key)}({key}) failed, {e.Message}");
            }
        }

        /// <summary>执行排队的连接结果、回应与推送</summary>
        public void Update()
        {
            Action action;
            // Actions enqueued while draining are run in this same call. For example, the
            // ErrDisconnected callbacks queued by a Close inside a disconnect action run before
            // Update returns.
            while (myActions.TryDequeue(out action))
            {
                action();
            }
        }

        /// <summary>
        /// Runs on the background thread and touches only the link's TcpClient and the queue
        /// directly. All client state is read or changed inside queued actions guarded by myLink ==
        /// link.
        /// </summary>
        void Run(Link link, string ip, int port, Action<int> callback)
        {
            NetworkStream stream;
            try
            {
                link.Tcp.NoDelay = true;
                link.Tcp.Connect(ip, port);
                stream = link.Tcp.GetStream();
            }
            catch (Exception e)
            {
                LogUtils.Warn($"NetClient connect {ip}:{port} failed, {e.Message}");
                myActions.Enqueue(() =>
                {
                    // If Close or another Connect replaced this link meanwhile, the result is
                    // dropped and the callback is never invoked.
                    if (myLink == link)
                    {
                        myLink = null;
                        callback(NetCore.ErrCode.ErrConnectFailed);
                    }
                });
                return;
            }
            myActions.Enqueue(() =>
            {
                if (myLink == link)
                {
                    // Stream is published only here, on the Update side; after this, Request can
                    // write.
                    link.Stream = stream;
                    callback(NetCore.ErrCode.Ok);
                }
            });

            while (true)
            {
                NetFrame frame;
                try
                {
                    frame = NetFrame.Read(stream);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    frame = null;
                }
                catch (Exception e)
                {
                    LogUtils.Exception("NetClient read error", e);
                    frame = null;
                }
                if (frame == null)
                {
                    break;
                }
                myActions.Enqueue(() =>
                {
                    if (myLink == link)
                    {
                        Dispatch(frame);
                    }
                });
            }
            // Queued after the last frame, so every received frame is dispatched before disconnect
            // handling.
            myActions.Enqueue(() =>
            {
                if (myLink == link)
                {
                    LogUtils.Info($"NetClient {ip}:{port} disconnected");
                    // Close answers pending requests before onDisconnect runs, and clears myLink
                    // so this block fires at most once per link.
                    Close();
                    link.OnDisconnect?.Invoke();
                }
            });
        }

        void Dispatch(NetFrame frame)
        {
            // A Response whose serial is unknown, for example one already answered by
            // FailCallbacks, is ignored; Request frames are ignored as well.
            if (frame.Kind == FrameKind.Response)
            {
                Action<MySerializable, int> callback;
                if (myCallbacks.TryGetValue(frame.Serial, out callback))
                {
                    // Removed before invoking, so a Close made inside the callback does not answer
                    // it a second time.
                    myCallbacks.Remove(frame.Serial);
                    callback(frame.Data, frame.ErrCode);
                }
            }
            else if (frame.Kind == FrameKind.Message)
            {
                HandleMessage(frame.Key, frame.Data);
            }
        }

        /// <summary>交给推送消息 msgKey 的处理函数</summary>
        public void HandleMessage(int msgKey, MySerializable data)
        {
            Action<NetMessage> handler;
            if (myHandlers.TryGetValue(msgKey, out handler))
            {
                handler(new NetMessage { msgKey = msgKey, data = data });
            }
            else
            {
                LogUtils.Warn($"NetClient no handler for message {MsgType.ToString(msgKey)}({msgKey})");
            }
        }

        void FailCallbacks()
        {
            // Copied before clearing. The callbacks run on a later drain with a null body and
            // ErrDisconnected.
            List<Action<MySerializable, int>> callbacks = new List<Action<MySerializable, int>>(myCallbacks.Values);
            myCallbacks.Clear();
            foreach (Action<MySerializable, int> callback in callbacks)
            {
                myActions.Enqueue(() => callback(null, NetCore.ErrCode.ErrDisconnected));
            }
        }
    }
}
