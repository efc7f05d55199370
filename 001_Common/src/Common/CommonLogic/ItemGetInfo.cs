/*
 * Holds an item id and its ordered get sources, each a type paired with a loosely typed value.
 */
using System.Collections.Generic;

namespace Common
{
    public class ItemGetInfo
    {
        /// <summary>
        /// 道具id
        /// </summary>
        public int Id;

        public List<KeyValuePair<ItemGetType, object>> ItemGetList =
            new List<KeyValuePair<ItemGetType, object>>();
    }
}
