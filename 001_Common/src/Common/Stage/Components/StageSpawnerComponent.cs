/*
 * Spawner configuration for stages, with one SpawnInfo list for area exploring and one for area
 * travel. Each entry gives candidate entity ids with weights, a level range, start delay, interval
 * and amount. StageSpawnerComponentInfo.Init builds every entry's Selector, so Selector is null
 * until Init has run.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    [Serializable]
    public class SpawnInfo
    {
        public List<int> RandomEntitys;

        public List<int> RandomEntityWeights;

        public int RandomEntityLevelMin;
        public int RandomEntityLevelMax;

        public float StartDelay;
        public float Interval;
        public int Amount;

        public WeightRandomSelector Selector;


        public void Init()
        {
            // Builds a new WeightRandomSelector from RandomEntitys and RandomEntityWeights;
            // calling Init again replaces the previous selector.
            Selector = new WeightRandomSelector(RandomEntitys, RandomEntityWeights);
        }
    }


    [Serializable]
    public class StageSpawnerComponentInfo : EcComponentInfo
    {
        public List<SpawnInfo> AreaExploreSpawnInfos = new List<SpawnInfo>();
        public List<SpawnInfo> AreaTravelSpawnInfos = new List<SpawnInfo>();


        public override void Init()
        {
            foreach (SpawnInfo info in AreaExploreSpawnInfos)
            {
                info.Init();
            }
            foreach (SpawnInfo info in AreaTravelSpawnInfos)
            {
                info.Init();
            }
        }
    }


    [ExplicitOpcode(OpCode)]
    [MessagePackObject]
    public class StageSpawnerComponent : EcComponent<StageSpawnerComponentInfo>
    {
        public new const ushort OpCode = 265;


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }
}
