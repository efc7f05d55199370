using System;
using Common;

namespace GodNetClient
{
    public class NetMessageRegister
    {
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
    }

    public class NetMessage
    {
        public int msgKey;
        public object data;
    }
}
