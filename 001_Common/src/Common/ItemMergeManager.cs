/*
 * Loads merge recipes from CSV, with up to four materials each, keyed by product id, and answers
 * recipe, scaled material and affordable amount queries. ItemGetManager reads the whole table
 * through GetAllFormula, so Init must run before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    /// <summary>
    /// 物品合成管理器
    /// </summary>
    public class ItemMergeManager
    {
        public static ItemMergeManager Instance = new ItemMergeManager();

        private const string myCsvFile = "Config/item_merge.csv";

        /// <summary>
        /// One recipe per product; a repeated product id in the CSV makes Add throw.
        /// </summary>
        private Dictionary<int, ItemMergeFormula> FormulaDict = new Dictionary<int, ItemMergeFormula>();

        public void Init()
        {
            var csvList = CsvUtils.OpenCSVList(myCsvFile);
            foreach (var d in csvList)
            {
                var formula = new ItemMergeFormula();
                formula.ProductId = (int)d["product"];
                // A missing material column is skipped, but a present material whose count column
                // is missing makes the indexer throw, and a material repeated in one row makes Add
                // throw.
                if (d.TryGetValue("material1", out var val))
                    formula.Materials.Add((int)val, (int)d["count1"]);
                if (d.TryGetValue("material2", out val))
                    formula.Materials.Add((int)val, (int)d["count2"]);
                if (d.TryGetValue("material3", out val))
                    formula.Materials.Add((int)val, (int)d["count3"]);
                if (d.TryGetValue("material4", out val))
                    formula.Materials.Add((int)val, (int)d["count4"]);
                FormulaDict.Add(formula.ProductId, formula);
            }
        }

        public ItemMergeFormula GetFormula(int productId)
        {
            FormulaDict.TryGetValue(productId, out var formula);
            return formula;
        }

        /// <summary>
        /// 获取需求的材料
        /// </summary>
        /// <param name="productId"></param>
        /// <returns>为null时表示该物品无法合成</returns>
        public Dictionary<int, int> GetMaterials(int productId, int amount = 1)
        {
            // Builds a new dictionary with each count multiplied by amount; e.g. 3 of a material
            // with amount 4 gives 12.
            Dictionary<int, int> rst = null;
            if (FormulaDict.TryGetValue(productId, out var formula))
            {
                rst = new Dictionary<int, int>();
                foreach (var v in formula.Materials)
                {
                    rst.Add(v.Key, v.Value * amount);
                }
            }
            return rst;
        }

        /// <summary>
        /// 计算合成可合成的数量
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public int CalcCanMergeAmout(Player player, int itemId)
        {
            var materials = GetMaterials(itemId);
            if (materials == null)
                return 0;
            // Result is the smallest whole number of batches any material allows, capped at 999.
            // Example: holding 7 of a material needing 2 and 10 of one needing 3 gives min(3, 3) =
            // 3.
            int min = 999;
            foreach (var v in materials)
            {
                min = Math.Min(min, player.GetItemAmount(v.Key) / v.Value);
            }
            return min;
        }

        /// <summary>
        /// 获取所有物品合成配置
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, ItemMergeFormula> GetAllFormula()
        {
            // Returns the stored dictionary itself, not a copy.
            return FormulaDict;
        }
    }
}
