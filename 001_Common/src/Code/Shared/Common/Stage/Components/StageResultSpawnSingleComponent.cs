/*
 * Spawn result for a stage. StageResultSpawnSingleComponent holds a serialized list of
 * StageSpawnData, each giving class id, id, position and a LevelAbsolute/Level pair like
 * StageLevelInfo's. Init stores that list through the property so the component is marked dirty.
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
    [ExplicitOpcode(OpCode)]
    [MessagePackObject]
    public class StageSpawnData : MySerializable
    {
        public new const ushort OpCode = 1528;


        [Key(0)]
        public int ClassId;
        [Key(1)]
        public int Id;
        [Key(2)]
        public Vector3 Pos;
        [Key(3)]
        public bool LevelAbsolute;
        [Key(4)]
        public int Level;


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }


    [MessagePackObject]
    [ExplicitOpcode(OpCode)]
    public class StageResultSpawnSingleComponent : StageResultComponent
    {
        public new const ushort OpCode = 273;


        List<StageSpawnData> _SpawnDataList;
        [Key(0)]
        public List<StageSpawnData> SpawnDataList { get { return _SpawnDataList; } set { _SpawnDataList = value; Dirty(); } }


        /// <summary>
        /// Goes through the SpawnDataList setter rather than the field so that Dirty runs; the
        /// caller's list is stored by reference.
        /// </summary>
        public void Init(List<StageSpawnData> spawnDataList)
        {
            SpawnDataList = spawnDataList;
        }


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }
}
