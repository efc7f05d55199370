/*
 * Data for home AI. Fixed entries pair a DayTime with a behaviour and a move type; random entries
 * name a FixBehaviour and a Behaviour with a percent and a min and max time. The component itself
 * only exposes this config.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Newtonsoft.Json;
using GFrameCore;

namespace Common
{
    [System.Serializable]
    public class HomeFixBehaviour
    {
        public float DayTime;
        public HomeBehaviour Behaviour;
        public HomeMoveType HomeMoveType;
    }

    [System.Serializable]
    public class HomeRandomBehaviour
    {
        public HomeBehaviour FixBehaviour;
        public HomeBehaviour Behaviour;
        public float Percent;
        public float MinTime;
        public float MaxTime;
    }

    [System.Serializable]
    public class HomeAiComponentInfo : EcComponentInfo
    {
        public List<HomeFixBehaviour> FixBehaviourList;
        public List<HomeRandomBehaviour> RandomBehaviourList;
    }

    [System.Serializable]
    public class HomeAiComponent : EcComponent<HomeAiComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.HomeAiComponent;
        }
    }
}
