/*
 * Loads Jingjie configs from CSV keyed by their Jingjie value and returns them by that value, or
 * null when absent. Init clears previous entries first; a Jingjie repeated in the CSV makes Add
 * throw.
 */
using System.Collections.Generic;

namespace Common
{
    public class PlayerJingjieManager
    {
        public static PlayerJingjieManager Instance = new PlayerJingjieManager();

        private const string CsvFile = "Config/player_jingjie.csv";

        private Dictionary<Jingjie, PlayerJingjieInfo> InfoDict = new Dictionary<Jingjie, PlayerJingjieInfo>();

        public void Init()
        {
            InfoDict.Clear();

            var infoDictList = CsvUtils.OpenCSVList(CsvFile);
            var infoList = CsvUtils.Dict2ObjList<PlayerJingjieInfo>(infoDictList);
            foreach (var v in infoList)
            {
                InfoDict.Add(v.Jingjie, v);
            }
        }

        /// <summary>
        /// 获取玩家境界配置，null为失败
        /// </summary>
        /// <param name="jingjie"></param>
        /// <returns></returns>
        public PlayerJingjieInfo GetInfo(Jingjie jingjie)
        {
            InfoDict.TryGetValue(jingjie, out var info);
            return info;
        }
    }
}
