/*
 * Holds per-area configuration and builds a lookup from each grid position to the index of the
 * area that lists it, so Init must run before PosAreaDict is read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class AreaInfo
    {
        [Tooltip("该区域物件的基础等级")]
        public int Level;
        public List<Pos2d> PosList = new List<Pos2d>();
    }

    [Serializable]
    public class AreaAgentComponentInfo : EcComponentInfo
    {
        public List<AreaInfo> AreaInfos = new List<AreaInfo>();
        public List<int> DefUnlockedAreas = new List<int>();
        /// <summary>
        /// Derived from AreaInfos: Init clears it and refills it.
        /// </summary>
        public Dictionary<Pos2d, int> PosAreaDict = new Dictionary<Pos2d, int>();

        public override void Init()
        {
            PosAreaDict.Clear();
            for (int i = 0; i < AreaInfos.Count; i++)
            {
                foreach (var pos in AreaInfos[i].PosList)
                {
                    // The first area wins: if areas 0 and 2 both list the same position, it maps
                    // to 0. The value is the list index, not Level.
                    if (!PosAreaDict.ContainsKey(pos))
                    {
                        PosAreaDict.Add(pos, i);
                    }
                }
            }
        }
    }
}
