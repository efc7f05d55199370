/*
 * Award configuration per home behaviour: an award interval, item factors, and the AffectByEnegy
 * and AffectByHomeProp flags.
 */
using System.Collections.Generic;
using MessagePack;

namespace Common
{
    [System.Serializable]
    public class HomeAwardInfo
    {
        public float AwardInterval;
        public Dictionary<int, float> AwardItemFactors = new Dictionary<int, float>();
        public List<int> _AwardItemFactorsKey = new List<int>();
        public List<float> _AwardItemFactorsValue = new List<float>();
        public bool AffectByEnegy;
        public bool AffectByHomeProp;
    }

    [System.Serializable]
    public class HomeComponentInfo : EcComponentInfo
    {
        public Dictionary<HomeBehaviour, HomeAwardInfo> HomeAwardInfos;

        /// <summary>
        /// Returns null for a behaviour with no award entry, because TryGetValue leaves the out
        /// value at its default.
        /// </summary>
        public HomeAwardInfo GetHomeAwardInfo(HomeBehaviour behaviour)
        {
            HomeAwardInfos.TryGetValue(behaviour, out var info);
            return info;
        }
    }
}
