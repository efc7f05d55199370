/*
 * Loads per-level property tables from several CSV files into one map keyed by class id then
 * level, and returns the property set for a class at an integer or fractional level. All files
 * feed the same map, so each class id and level pair may appear only once across them. Only
 * columns named after PropType members become properties. GetProps returns copies, so callers may
 * modify the result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Common
{
    /// <summary>
    /// 每种物品类型对应的属性表
    /// </summary>
    public class LevelPropInfo
    {
        /// <summary>
        /// 阶数
        /// </summary>
        public int Level;
        public Dictionary<PropType, int> Props;
    }

    /// <summary>
    /// 等级属性管理器，如玩家，需保证每种类型的阶数是1递进的
    /// </summary>
    public class LevelPropManager
    {
        public static LevelPropManager Instance = new LevelPropManager();

        /// <summary>
        /// Read in this order into one map; a file for which OpenCSVList returns null is skipped.
        /// </summary>
        private string[] CsvFiles = new string[]
        {
            "level_prop.csv",
            "level_prop_upgrade.csv",
            "level_prop_monster.csv",
            "level_prop_skill.csv",
            "level_prop_skill_passive_main.csv",
            "level_prop_skill_passive_other.csv",
            "level_prop_skill_rank_scale.csv",
            "level_prop_weapon_main.csv",
            "level_prop_weapon_second.csv",
            "level_prop_weapon_other.csv",
        };

        /// <summary>
        /// 阶数属性表
        /// </summary>
        private Dictionary<int, Dictionary<int, LevelPropInfo>> InfoDict = new Dictionary<int, Dictionary<int, LevelPropInfo>>();

        public void Init()
        {
            InfoDict.Clear();
            // Enum.GetNames and Enum.GetValues list members in the same order, so index i pairs a
            // column name with its enum value.
            var names = Enum.GetNames(typeof(PropType));
            var vals = Enum.GetValues(typeof(PropType));
            foreach (var file in CsvFiles)
            {
                var csvList = CsvUtils.OpenCSVList("Config/" + file);
                if (csvList != null)
                {
                    foreach (var d in csvList)
                    {
                        var classId = (int)d["class_id"];
                        if (!InfoDict.TryGetValue(classId, out var dict))
                        {
                            dict = new Dictionary<int, LevelPropInfo>();
                            InfoDict.Add(classId, dict);
                        }

                        LevelPropInfo info = new LevelPropInfo();
                        info.Level = (int)d["level"];
                        info.Props = new Dictionary<PropType, int>();
                        for (int i = 0; i < names.Length; ++i)
                        {
                            var name = names[i];
                            // Only headers exactly equal to a PropType member name are read.
                            if (d.ContainsKey(name))
                                info.Props.Add((PropType)vals.GetValue(i), (int)d[name]);
                        }

                        // A class id and level repeated in any file makes Add throw.
                        dict.Add(info.Level, info);
                    }
                }
            }
        }

        public Dictionary<PropType, int> GetProps(int classId, int level)
        {
            if (!InfoDict.TryGetValue(classId, out var dict))
            {
                LogUtils.Error($"GetProps classId not exist:{classId}");
                return null;
            }

            if (!dict.TryGetValue(level, out var info))
            {
                LogUtils.Error($"GetProps classId level out of range, classId:{classId} level:{level}");
                return null;
            }

            // Copies the stored props so callers cannot change the table.
            return new Dictionary<PropType, int>(info.Props);
        }

        public Dictionary<PropType, int> GetProps(int classId, float level)
        {
            // A level within Const.Epsilon above an integer is treated as that integer; e.g. 3.0
            // reads level 3 directly.
            var floor = (int)Math.Floor(level);
            if (level - floor < Const.Epsilon)
            {
                return GetProps(classId, floor);
            }

            var ceil = (int)Math.Ceiling(level);
            if (!InfoDict.TryGetValue(classId, out var dict))
            {
                LogUtils.Error($"GetProps classId not exist:{classId}");
                return null;
            }

            // When only one neighbouring level exists its values are returned unblended; e.g. 10.5
            // with no level 11 returns a copy of level 10.
            dict.TryGetValue(floor, out var floorLevel);
            dict.TryGetValue(ceil, out var ceilLevel);
            if (floorLevel == null && ceilLevel == null)
            {
                LogUtils.Error($"GetProps classId level out of range, classId:{classId} level:{level}");
                return null;
            }
            if (floorLevel == null)
            {
                return new Dictionary<PropType, int>(ceilLevel.Props);
            }
            if (ceilLevel == null)
            {
                return new Dictionary<PropType, int>(floorLevel.Props);
            }
            // Example: 3.25 passes levels 3 and 4 with fraction 0.25.
            return BattleFormula.LerpProps(floorLevel.Props, ceilLevel.Props, level - floor);
        }

        /// <summary>
        /// Returns 0 for a missing class, level or property, logging only the first two, and reads
        /// the stored values without copying.
        /// </summary>
        public int GetProp(int classId, int level, PropType propType)
        {
            if (!InfoDict.TryGetValue(classId, out var dict))
            {
                LogUtils.Error($"GetProp classId not exist:{classId}");
                return 0;
            }

            if (!dict.TryGetValue(level, out var info))
            {
                LogUtils.Error($"GetProp classId level out of range, classId:{classId} level:{level}");
                return 0;
            }

            info.Props.TryGetValue(propType, out var prop);
            return prop;
        }
    }
}
