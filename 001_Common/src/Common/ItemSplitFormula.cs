/*
 * A split recipe: the item class id and each material id mapped to the count it yields.
 */
using System.Collections.Generic;

namespace Common
{
    public class ItemSplitFormula
    {
        public int ClassId;
        public Dictionary<int, int> Materials = new Dictionary<int, int>();
    }
}
