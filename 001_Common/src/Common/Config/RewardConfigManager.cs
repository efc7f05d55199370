/*
 * Loads reward configs keyed by id, each a map parsed from the JSON in the reward column, and
 * returns them by id; GetReward gives null for an unknown id.
 */
using MyUtils;
using System.Collections.Generic;

namespace Common
{
    public class RewardConfigManager
    {
        public static RewardConfigManager Instance = new RewardConfigManager();

        const string myRewardConfigFile = "Config/reward_config.csv";

        private Dictionary<int/*id*/, Dictionary<int, int>> myRewardConfigs
            = new Dictionary<int, Dictionary<int, int>>();

        public void Init()
        {
            var list = CsvUtils.OpenCSV<int>(myRewardConfigFile, "id");

            foreach (var itr in list)
            {
                 // The reward column must hold a JSON object whose keys and values parse as ints.
                 var itemMap = JsonUtils.FromJson<Dictionary<int, int>>((string)itr.Value["reward"]);

                // No Clear precedes this loop, so a second Init throws on the first repeated id.
                myRewardConfigs.Add(itr.Key, itemMap);
            }
        }

        public Dictionary<int, int> GetReward(int id)
        {
            Dictionary<int, int> reward;
            myRewardConfigs.TryGetValue(id, out reward);
            return reward;
        }
    }
}
