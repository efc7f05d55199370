/*
 * Loads function unlock conditions into a lookup by function type and then by index. IsLimit
 * returns true while the player does not yet meet the condition. A missing row means there is no
 * limit, and GetLimitVal then gives 0.
 */
using System.Collections.Generic;

namespace Common
{
    public class FunctionLimitManager
    {
        private const string myFile = "Config/function_limit.csv";
        
        public static FunctionLimitManager Instance = new FunctionLimitManager();

        public Dictionary<FunctionType, Dictionary<int, FunctionLimitInfo>> LimitDict =
            new Dictionary<FunctionType, Dictionary<int, FunctionLimitInfo>>();

        public void Init()
        {
            var csvInfos = CsvUtils.OpenCSVList(myFile);
            var infos = CsvUtils.Dict2ObjList<FunctionLimitInfo>(csvInfos);
            foreach (var info in infos)
            {
                if (!LimitDict.TryGetValue(info.Type, out var indexDict))
                {
                    indexDict = new Dictionary<int, FunctionLimitInfo>();
                    LimitDict.Add(info.Type, indexDict);    
                }
                // A repeated (Type, Index) pair throws here.
                indexDict.Add(info.Index, info);
            }
        }

        public FunctionLimitInfo GetLimitInfo(FunctionType functionType, int index)
        {
            if (!LimitDict.TryGetValue(functionType, out var indexDict))
            {
                return null;
            }
            
            if (!indexDict.TryGetValue(index, out var info))
            {
                return null;
            }
            
            return info;
        }
        
        public int GetLimitVal(FunctionType functionType, int index)
        {
            if (!LimitDict.TryGetValue(functionType, out var indexDict))
            {
                return 0;
            }
            
            if (!indexDict.TryGetValue(index, out var info))
            {
                return 0;
            }
            
            return info.Val;
        }

        public bool IsLimit(Player player, FunctionType functionType, int index = 0)
        {
            // A null player always counts as limited.
            if (player == null)
                return true;
            
            if (!LimitDict.TryGetValue(functionType, out var indexDict))
            {
                return false;
            }

            if (!indexDict.TryGetValue(index, out var info))
            {
                return false;
            }

            switch (info.Condition)
            {
                case LimitCondition.Jingjie:
                    return (int)player.Jingjie < info.Val;
                case LimitCondition.Level:
                    // The function stays limited while the player is below the threshold. Example:
                    // with Val 10, level 9 is limited and level 10 is not.
                    return player.Level < info.Val;
                case LimitCondition.Stage:
                    // Val is passed to GetStageCount, and the function is limited while that count
                    // is below 1.
                    return player.GetStageCount(info.Val) < 1;
            }
            
            // An unknown condition logs an error and leaves the function open.
            LogUtils.Error("Unsupported LimitCondition: " + info.Condition);
            return false;
        }
    }
}
