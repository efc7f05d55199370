/*
 * Loads split recipes keyed by item class id and computes what splitting a given item returns.
 * Equipment gets the base recipe multiplied by its refine count plus one, then its accumulated
 * level exp converted back into level-up materials, largest first, then the materials spent on its
 * upgrades. Other items get a copy of the recipe. EquipLevelUpManager and EquipUpgradeManager must
 * be initialized before SplitItem is used on equipment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public class ItemSplitManager
    {
        public static ItemSplitManager Instance = new ItemSplitManager();

        private const string myCsvFile = "Config/item_split.csv";

        /// <summary>
        /// One recipe per class id; a repeated class id in the CSV makes Add throw.
        /// </summary>
        private Dictionary<int, ItemSplitFormula> FormulaDict = new Dictionary<int, ItemSplitFormula>();

        public void Init()
        {
            var csvList = CsvUtils.OpenCSVList(myCsvFile);
            foreach (var d in csvList)
            {
                var formula = new ItemSplitFormula();
                formula.ClassId = (int)d["classId"];
                if (d.TryGetValue("material1", out var val))
                    formula.Materials.Add((int)val, (int)d["count1"]);
                if (d.TryGetValue("material2", out val))
                    formula.Materials.Add((int)val, (int)d["count2"]);
                if (d.TryGetValue("material3", out val))
                    formula.Materials.Add((int)val, (int)d["count3"]);
                if (d.TryGetValue("material4", out val))
                    formula.Materials.Add((int)val, (int)d["count4"]);
                FormulaDict.Add(formula.ClassId, formula);
            }
        }

        public ItemSplitFormula GetFormula(int classId)
        {
            FormulaDict.TryGetValue(classId, out var formula);
            return formula;
        }

        /// <summary>
        /// 获取拆解所得的材料
        /// </summary>
        /// <param name="itemData"></param>
        /// <returns></returns>
        public Dictionary<int, int> SplitItem(ItemData itemData)
        {
            // Null when the item has no split recipe, equipment included.
            var formula = GetFormula(itemData.Id);
            if (formula == null)
                return null;
            var rst = new Dictionary<int, int>();
            if (Const.EquipTypes.Contains(itemData.Info.ItemType))
            {
                var param = itemData.GetParam<ItemParamEquip>();
                int refineTimes = param.GetRefineTimes();
                foreach (var v in formula.Materials)
                {
                    // Example: a recipe giving 4 of a material, refined twice, yields 4 * 3 = 12.
                    rst.Add(v.Key, v.Value * (refineTimes + 1));
                }
                int exp = param.Exp;
                // Total exp is the progress within the current level plus what GetLevelAllExp
                // returns for that level.
                exp += EquipLevelUpManager.Instance.GetLevelAllExp(param.Level);
                var matInfo = EquipLevelUpManager.Instance.GetAllLevelUpMatInfo();
                // 经验降序
                matInfo.Sort((x, y) => y.Exp - x.Exp);
                foreach (var v in matInfo)
                {
                    int amount = exp / v.Exp;
                    if (amount > 0)
                    {
                        // A level-up material that is also in the recipe is added to the existing
                        // count rather than replacing it.
                        if (rst.ContainsKey(v.Id))
                            rst[v.Id] += amount;
                        else
                            rst.Add(v.Id, amount);
                        exp -= (amount * v.Exp);
                    }
                }
                // Upgrade materials are merged the same way, summing with any count already
                // present.
                foreach (var v in EquipUpgradeManager.Instance.GetUpgradeAllMaterials(itemData.Id, param.UpgradeLevel))
                {
                    if (rst.ContainsKey(v.Key))
                        rst[v.Key] += v.Value;
                    else
                        rst.Add(v.Key, v.Value);
                }
            }
            else
            {
                foreach (var v in formula.Materials)
                {
                    rst.Add(v.Key, v.Value);
                }
            }
            return rst;
        }
    }
}
