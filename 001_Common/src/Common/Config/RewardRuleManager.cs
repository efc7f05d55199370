/*
 * Loads reward rules from the reward_rule CSV, parsing the list and map columns from JSON, and
 * keeps them by id for GetRewardRule, which returns null on a miss. Each rule gets a
 * WeightRandomSelector built once at load from its IdList and WeightList.
 */
using System.Collections.Generic;
using MyUtils;

namespace Common
{
    public class RewardRuleConfig
    {
        public int Id;
        public float Percent;
        public List<int> IdList;
        public List<int> WeightList;
        public List<int> CountList;
        public List<int> IndexMininum;
        public Dictionary<Quality, int> QualityMininum;
        public int PercentMininum;

        /// <summary>
        /// Created once per rule in Init from IdList and WeightList.
        /// </summary>
        public WeightRandomSelector Selector;
    }

    public class RewardRuleManager
    {
        public static RewardRuleManager Instance = new RewardRuleManager();

        const string myRewardConfigRuleCsvFile = "Config/reward_rule.csv";

        private Dictionary<int, RewardRuleConfig> myRewardRule = new Dictionary<int, RewardRuleConfig>();

        public void Init()
        {
            var list = CsvUtils.OpenCSV<int>(myRewardConfigRuleCsvFile, "id");
            foreach (var itr in list)
            {
                RewardRuleConfig config = new RewardRuleConfig();

                config.Id = itr.Key;
                // The value is unboxed straight to float, so the CSV reader must yield a boxed
                // float here; a boxed int or double would make the cast throw. percent_mininum
                // below likewise needs a boxed int.
                config.Percent = (float)itr.Value["percent"];
                config.IdList = JsonUtils.FromJson<List<int>>((string)itr.Value["id_list"]);
                config.WeightList = JsonUtils.FromJson<List<int>>((string)itr.Value["weight_list"]);
                config.CountList = JsonUtils.FromJson<List<int>>((string)itr.Value["count_list"]);
                config.IndexMininum = JsonUtils.FromJson<List<int>>((string)itr.Value["index_mininum"]);
                // Keys of the JSON object must parse as Quality values.
                config.QualityMininum = JsonUtils.FromJson<Dictionary<Quality, int>>((string)itr.Value["quality_mininum"]);
                config.PercentMininum = (int)itr.Value["percent_mininum"];

                config.Selector = new WeightRandomSelector(config.IdList, config.WeightList);

                // Keyed by the id column; nothing clears the dictionary, so a repeated Init throws
                // on Add.
                myRewardRule.Add(config.Id, config);
            }
        }

        public RewardRuleConfig GetRewardRule(int ruleId)
        {
            RewardRuleConfig config;
            myRewardRule.TryGetValue(ruleId, out config);
            return config;
        }
    }
}
