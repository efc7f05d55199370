/*
 * Computes home rewards from properties stored as fixed-point ints scaled by 10000. GetProp falls
 * back to per-type defaults for absent keys. AddProps merges additions on top of those defaults
 * into a new dictionary. HomeAward multiplies a base factor by the behaviour's factor property and
 * by the duration.
 */
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 庭院奖励公式
    /// </summary>
    public class HomeFormula
    {
        /// <summary>
        /// 行为>>基础数值
        /// </summary>
        public static Dictionary<HomeBehaviour, Dictionary<int, float>> HomeAwardBaseFactors = new Dictionary<HomeBehaviour, Dictionary<int, float>>()
        {
            {HomeBehaviour.Muse, new Dictionary<int, float>()
                {
                    {10, 1.0f},
                }
            },
        };
        
        /// <summary>
        /// 取得属性初始值
        /// </summary>
        public static int GetDefProp(HomePropType type)
        {
            // Defaults in fixed point are: factors 1.0 (10000), insight rates 0.05, insight
            // factors 2.0 (20000) and insight times 60 (600000).
            switch (type)
            {
                case HomePropType.MuseFactor:
                case HomePropType.StudyFactor:
                case HomePropType.TrainFactor:
                case HomePropType.RestFactor:
                case HomePropType.SleepFactor:
                case HomePropType.EatingFactor:
                {
                    return Float2Int(1.0f);
                }
                case HomePropType.MuseInsightRate:
                case HomePropType.StudyInsightRate:
                case HomePropType.TrainInsightRate:
                {
                    return Float2Int(0.05f);
                }
                case HomePropType.MuseInsightFactor:
                case HomePropType.StudyInsightFactor:
                case HomePropType.TrainInsightFactor:
                {
                    return Float2Int(2.0f);
                }
                case HomePropType.MuseInsightTime:
                case HomePropType.StudyInsightTime:
                case HomePropType.TrainInsightTime:
                {
                    return Float2Int(60f);
                }
            }
            // Any other type logs an error and yields 0, which GetProp then returns for that
            // absent key.
            LogUtils.Error($"GetDefProp, propType unsupported:{type}");
            return 0;
        }

        public static float Int2Float(int val)
        {
            // Divides by 10000f, so 15000 reads as 1.5.
            return val / 10000f;
        }

        public static int Float2Int(float val)
        {
            // The cast truncates toward zero, so digits finer than 0.0001 are dropped.
            return (int) (val * 10000);
        }
        
        public static float GetPropF(Dictionary<HomePropType, int> props, HomePropType type)
        {
            return Int2Float(GetProp(props, type));
        }

        public static int GetProp(Dictionary<HomePropType, int> props, HomePropType type)
        {
            if (!props.TryGetValue(type, out int val))
            {
                return GetDefProp(type);
            }
            
            return val;
        }
        
        /// <summary>
        /// 加数值
        /// </summary>
        public static Dictionary<HomePropType, int> AddProps(Dictionary<HomePropType, int> props, Dictionary<HomePropType, int> addProps)
        {
            // Copies props so the caller's dictionary stays unchanged. props itself must not be
            // null.
            var propsRet = new Dictionary<HomePropType, int>(props);
            
            if (addProps == null)
                return propsRet;
            
            foreach (var pair in addProps)
            {
                // A missing key starts from its default. Example: MuseFactor absent plus 5000
                // gives 10000 + 5000 = 15000, which reads as 1.5.
                propsRet[pair.Key] = GetProp(propsRet, pair.Key) + pair.Value;
            }
            return propsRet;
        }

        /// <summary>
        /// 奖励公式
        /// </summary>
        /// <param name="behaviour">类型：阅读，学习，修行</param>
        /// <param name="factor">基础数值：灵感值速率</param>
        /// <param name="props">属性</param>
        public static float HomeAward(HomeBehaviour behaviour, float factor, float duration, Dictionary<HomePropType, int> props)
        {
            // Null props skips the scaling, and behaviours outside the switch also keep the factor
            // as given. Example: factor 2, MuseFactor absent (so 1.0) and duration 30 give 60.
            if (props != null)
            {
                switch (behaviour)
                {
                    case HomeBehaviour.Muse:
                        factor *= GetPropF(props, HomePropType.MuseFactor); break;
                    case HomeBehaviour.Study:
                        factor *= GetPropF(props, HomePropType.StudyFactor); break;
                    case HomeBehaviour.Train:
                        factor *= GetPropF(props, HomePropType.TrainFactor); break;
                    case HomeBehaviour.Sleep:
                        factor *= GetPropF(props, HomePropType.SleepFactor); break;
                    case HomeBehaviour.Eating:
                        factor *= GetPropF(props, HomePropType.EatingFactor); break;
                    case HomeBehaviour.Rest:
                        factor *= GetPropF(props, HomePropType.RestFactor); break;
                }
            }
            return factor * duration;
        }

        /// <summary>
        /// 获取行为基础数值
        /// </summary>
        public static Dictionary<int, float> GetHomeAwardBaseFactors(HomeBehaviour behaviour)
        {
            // Returns the shared static dictionary, so changes to it affect later callers. A
            // behaviour without an entry gives null.
            HomeAwardBaseFactors.TryGetValue(behaviour, out Dictionary<int, float> dictionary);
            return dictionary; 
        }
    }
}
