/*
 * Config for a submit stage behaviour: a list of submit entries, each a list of item id and count
 * pairs. StageBehSubmitComponentInfo.Init sorts each entry's items by ascending ItemId.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    [Serializable]
    public class StageSubmitSimpleInfo
    {
        public int ItemId;
        public int Count;
    }


    [Serializable]
    public class StageSubmitInfo
    {
        public List<StageSubmitSimpleInfo> Items = new List<StageSubmitSimpleInfo>();


        public void Init()
        {
            // Sorts in place by ItemId difference, so ids 30, 10, 20 become 10, 20, 30. Equal ids
            // keep no guaranteed order, since List.Sort is unstable.
            Items.Sort((l, r) => l.ItemId - r.ItemId);
        }
    }


    public class StageBehSubmitComponentInfo : EcComponentInfo
    {
        public List<StageSubmitInfo> SubmitInfoList = new List<StageSubmitInfo>();


        public override void Init()
        {
            foreach (StageSubmitInfo submitInfo in SubmitInfoList)
            {
                submitInfo.Init();
            }
        }
    }


    [ExplicitOpcode(OpCode)]
    [MessagePackObject]
    public class StageBehSubmitComponent : EcComponent<StageBehSubmitComponentInfo>
    {
        public new const ushort OpCode = 275;


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }
}
