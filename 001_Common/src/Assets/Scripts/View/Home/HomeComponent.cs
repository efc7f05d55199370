/*
 * Serializable wrapper that holds a list of furniture position entries.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    [Serializable]
    public class FurniturePosInfoList
    {
        public List<FurniturePosInfo> PosList;
    }
}
