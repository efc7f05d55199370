/*
 * Builds a table of how one action type behaves towards another, read from three CSV files in
 * turn, each with a from column and one column per target action. Every cell is parsed by name
 * into an ActionBehaviour and stored under [from][to]; a later file overwrites an earlier cell for
 * the same pair. GetBehaviour reads the table and falls back to ActionBehaviour.Paral for any pair
 * not configured.
 */
using MyCommon;
using System;
using System.Collections.Generic;

namespace Common
{
    public class StateMutexManager
    {
        public static StateMutexManager Instance = new StateMutexManager();

        string[] myCsvFiles = new string[]
        {
            "state_mutex.csv",
            "state_mutex_home.csv",
            "state_mutex_world.csv",
        };

        private Dictionary<ActionType/*from*/, Dictionary<ActionType/*to*/, ActionBehaviour>> myDict
             = new Dictionary<ActionType, Dictionary<ActionType, ActionBehaviour>>();

        public void Init()
        {
            foreach (var file in myCsvFiles)
            {
                var list = CsvUtils.OpenCSV<string>("Config/" + file, "from");
                foreach (var item in list)
                {
                    // Enum.Parse throws on a name that is not an ActionType member, and matching
                    // is case-sensitive, so every from value and column header must match exactly.
                    ActionType from = (ActionType)Enum.Parse(typeof(ActionType), item.Key);
                    // Removing the from column leaves only target columns for the loop below.
                    item.Value.Remove("from");
                    if (!myDict.ContainsKey(from))
                    {
                        myDict.Add(from, new Dictionary<ActionType, ActionBehaviour>());
                    }

                    var behaviour = myDict[from];

                    foreach (var mutex in item.Value)
                    {
                        ActionType to = (ActionType)Enum.Parse(typeof(ActionType), mutex.Key);
                        ActionBehaviour bh = (ActionBehaviour)Enum.Parse(typeof(ActionBehaviour), (string)mutex.Value);
                        // Indexer assignment, not Add, lets later files override a pair without
                        // throwing.
                        behaviour[to] = bh;
                    }
                }
            }
        }

        public ActionBehaviour GetBehaviour(ActionType curType, ActionType targetType)
        {
            Dictionary<ActionType, ActionBehaviour> item;
            if (!myDict.TryGetValue(curType, out item))
            {
                return ActionBehaviour.Paral;
            }

            ActionBehaviour bh;
            if (!item.TryGetValue(targetType, out bh))
            {
                return ActionBehaviour.Paral;
            }

            return bh;
        }
    }
}
