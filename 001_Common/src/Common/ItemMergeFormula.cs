/*
 * A merge recipe: the product id and each material id mapped to its count.
 */
using System.Collections.Generic;

namespace Common
{
    public class ItemMergeFormula
    {
        public int ProductId;
        public Dictionary<int, int> Materials = new Dictionary<int, int>();
    }
}
