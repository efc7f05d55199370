/*
 * Loads exp tables from a CSV in which each row is a level and each column other than level is a
 * table id, then converts between levels and exp. Values are stored in row order, so rows must be
 * ordered by level, and index level - 1 holds the value for that level. GetLevelUpExp takes
 * differences of those values and CalcLevelByExp binary searches them, so each table is treated as
 * ascending cumulative totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common
{
    public class LevelExpManager
    {
        public static LevelExpManager Instance = new LevelExpManager();

        /// <summary>
        /// Table ids matching the numeric column headers in the CSV.
        /// </summary>
        public const int PLAYER_LEVEL_UP_ID = 1;
        public const int PLAYER_SKILL_LEVEL_UP_ID = 2;

        private const string CsvFile = "Config/level_exp.csv";

        private Dictionary<int, List<int>> ExpDict = new Dictionary<int, List<int>>();

        public void Init()
        {
            ExpDict.Clear();
            var csvList = CsvUtils.OpenCSVList(CsvFile);
            foreach (var d in csvList)
            {
                foreach (var v in d)
                {
                    if (v.Key.Equals("level"))
                        continue;
                    // Every column header except level must parse as an integer, or int.Parse
                    // throws.
                    var id = int.Parse(v.Key);
                    var exp = (int)v.Value;
                    if (!ExpDict.TryGetValue(id, out var list))
                    {
                        list = new List<int>();
                        ExpDict.Add(id, list);
                    }
                    list.Add(exp);
                }
            }
        }

        /// <summary>
        /// 获取等级经验
        /// </summary>
        /// <param name="id"></param>
        /// <param name="level">等级0返回0，没有对应等级返回int上限</param>
        /// <returns></returns>
        public int GetExp(int id, int level)
        {
            // An unknown id returns int.MaxValue even for level 0.
            if (!ExpDict.TryGetValue(id, out var expList))
                return int.MaxValue;
            if (level <= 0)
                return 0;
            if (level - 1 >= expList.Count)
                return int.MaxValue;
            return expList[level - 1];
        }

        /// <summary>
        /// 获取等级升级所需经验
        /// </summary>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public int GetLevelUpExp(int id, int level)
        {
            // Example: values 100 and 250 give GetLevelUpExp(id, 1) = 250 - 100 = 150; at the last
            // level the next value is int.MaxValue, so the result is very large.
            return GetExp(id, level + 1) - GetExp(id, level);
        }

        /// <summary>
        /// 获取等级差所需经验
        /// </summary>
        /// <param name="id"></param>
        /// <param name="fromLevel"></param>
        /// <param name="toLevel"></param>
        /// <returns></returns>
        public int GetLevelUpExp(int id, int fromLevel, int toLevel)
        {
            return GetExp(id, toLevel) - GetExp(id, fromLevel);
        }

        /// <summary>
        /// 通过经验获取等级
        /// </summary>
        /// <param name="id"></param>
        /// <param name="exp"></param>
        /// <returns>返回0表示没等级、id无效或无法解析，exp小于1级返回0，大于满级返回满级</returns>
        public int CalcLevelByExp(int id, int exp)
        {
            ExpDict.TryGetValue(id, out var expList);
            if (expList == null || expList.Count == 0)
                return 0;
            // Finds the highest index whose value is at most exp and returns it plus one. Example:
            // values 100, 250, 450 and exp 300 give index 1, so level 2; exp 50 leaves rst at -1
            // and returns 0.
            int l = 0;
            int r = expList.Count - 1;
            int mid;
            int rst = -1;
            while (l <= r)
            {
                mid = l + (r - l) / 2;
                if (expList[mid] <= exp)
                {
                    rst = mid;
                    // Search right for bigger match
                    l = mid + 1;
                }
                //Search left
                else
                {
                    r = mid - 1;
                }
            }
            return rst + 1;
        }
    }
}
