/*
 * State-update result for stages: StageResultStateUpdateComponent carries a serialized list of
 * StageStateUpdateData, each pairing an id with a state value.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using GGDefines;
using MessagePack;
using UnityEngine;


namespace Common
{
    [Serializable]
    [MessagePackObject]
    public class StageStateUpdateData
    {
        [Key(0)]
        public int Id;
        [Key(1)]
        public int State;
    }


    [MessagePackObject]
    [ExplicitOpcode(OpCode)]
    public class StageResultStateUpdateComponent : StageResultComponent
    {
        public new const ushort OpCode = 277;


        List<StageStateUpdateData> _DataList;
        [Key(0)]
        public List<StageStateUpdateData> DataList { get { return _DataList; } set { _DataList = value; Dirty(); } }


        /// <summary>
        /// Assigns through the DataList setter so that Dirty runs; the caller's list is kept by
        /// reference.
        /// </summary>
        public void Init(List<StageStateUpdateData> dataList)
        {
            DataList = dataList;
        }


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }
}
