/*
 * Holds player-progression limits and small helpers. These cover rank/quality, time and
 * fixed-point conversions, localized text lookups built from key patterns such as item_{id}, a
 * level-gap difficulty rating and player name validation. Most text helpers format a key and pass
 * it to LanguageManager. CalcSkillViewProps calls the BattleFormula property builders, and
 * FillViewProp turns their results into name/value display rows. Int2Float here defines the 10000
 * fixed-point scale that BattleFormula.GetProp relies on.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Common
{
    public class Formula
    {
        public const Jingjie PlayerMaxJingjie = Jingjie.Daozhu;
        public const int PlayerSkillMaxLevel = 200;
        public const int PlayerEquipMaxLevel = 200;
        /// <summary>
        /// Upgrade levels for player equipment are capped at 12, while skill and equipment levels
        /// share a cap of 200.
        /// </summary>
        public const int PlayerEquipMaxUpgradeLevel = 12;
        /// <summary>
        /// 根据装备品阶查询强化洗练次数
        /// </summary>
        public static List<int> PlayerEquipMaxRefineTimesList = new List<int>
        {
            0, 1, 2, 3, 3, 4, 5, 5, 6, 7, 7, 8, 9, 9, 10
        };
        // 最大品阶
        public const int MaxRank = 14;
        // 物品合成一次最大数量
        public const int MaxMergeAmountAtATime = 999;
        // 通天塔章节最大层数
        public const int MaxStageChapter = 60;
        // 魔晶战场最大层数
        public const int MaxStageDemonBattlefieldLayer = 80;
        // 魔晶战场领取魔晶的时间间隔
        public static float GetDemonBattlefieldTimeDelta = 10f;

        /// <summary>
        /// 计算可以装备的技能槽数目
        /// </summary>
        public static int CalcPlayerSkillSlotsCount(ItemType skillKind)
        {
            // Sets the slots per skill type: one main, four active and four passive. Any other
            // item type logs an error and gets zero slots.
            switch (skillKind)
            {
                case ItemType.MainSkill:
                    return 1;
                case ItemType.ActiveSkill:
                    return 4;
                case ItemType.PassiveSkill:
                    return 4;
                default:
                    LogUtils.Error(string.Format("不支持该技能类型：{0}", skillKind));
                    return 0;
            }
        }
        // 计算技能的下一个品阶
        public static int CalcPlayerSkillNextRank(int rank)
        {
            // Ranks below 6 advance by three (0→3→6), matching the three-rank bands of
            // Rank2Quality; from 6 each step adds one. No MaxRank limit is applied here, so 14
            // returns 15.
            if (rank < 6)
            {
                return rank + 3;
            }
            return rank + 1;
        }
        /// <summary>
        /// 根据装备品阶查询强化洗练次数
        /// </summary>
        public static int GetPlayerEquipMaxRefineTimes(int rank)
        {
            // Out-of-range ranks, including negative ones, get zero refines instead of an index
            // error. Valid ranks read from the 15-entry table, one entry per rank 0 to 14.
            if (rank < 0 || rank >= PlayerEquipMaxRefineTimesList.Count)
            {
                return 0;
            }
            return PlayerEquipMaxRefineTimesList[rank];
        }
        /// 转换为小时
        public static float SecondToHour(float sec)
        {
            // 3600 seconds per hour, so 5400 seconds gives 1.5.
            return sec / 3600.0f;
        }

        // 把小时转换为秒
        public static float HourToSecond(float hour)
        {
            return hour * 3600.0f;
        }

        // 把整数转换为小数
        public static float Int2Float(int val)
        {
            // Fixed-point scale of 10000, so 2500 becomes 0.25.
            return val / 10000.0f;
        }

        public static int Float2Int(float val)
        {
            // Inverse of Int2Float, truncating toward zero, so 0.12345 becomes 1234.
            return (int)(val * 10000);
        }

        public static Quality Rank2Quality(int rank)
        {
            // Three ranks per quality: ranks 0–2 map to quality 0, ranks 3–5 to quality 1, and so
            // on.
            return (Quality)(rank / 3);
        }
        public static int Quality2Rank(Quality quality)
        {
            // Returns the lowest rank of the quality's band, so Rank2Quality(Quality2Rank(q))
            // gives back q.
            return ((int)quality) * 3;
        }
        public static string GetEcEntityName(int classId)
        {
            return LanguageManager.Instance.GetText(string.Format("entity_{0}", classId));
        }
        public static string GetEcEntityDesc(int classId)
        {
            return LanguageManager.Instance.GetText(string.Format("entity_desc_{0}", classId));
        }
        public static string GetEcEntityIcon(int classId)
        {
            return string.Format("Entity/Entity_{0}", classId);
        }
        public static string GetItemName(int id)
        {
            return LanguageManager.Instance.GetText(string.Format("item_{0}", id));
        }
        public static string GetItemTypeText(ItemType type)
        {
            return LanguageManager.Instance.GetEnumName(type);
        }
        public static string GetItemDesc(int id)
        {
            return LanguageManager.Instance.GetText(string.Format("item_desc_{0}", id));
        }
        public static string GetItemFuncDesc(int id)
        {
            return LanguageManager.Instance.GetText(string.Format("item_func_desc_{0}", id));
        }

        public static string GetSkillFunctionDesc(int id)
        {
            SkillInfo skillInfo = SkillManager.Instance.GetInfo(id);
            // Delegates with level 1 and the skill item's configured rank.
            return GetSkillFunctionDesc(id, 1, skillInfo.ItemInfo.Rank);
        }

        /// <summary>
        /// One display row: a language key in PropName and formatted text in PropValue.
        /// </summary>
        public class ViewPropItem
        {
            public string PropName;
            public string PropValue;
        }

        /// <summary>
        /// Lists the passive properties first, with classId 0. Then, for each view entity, it uses
        /// the property config of its SkillComponent if there is one, otherwise that of its
        /// StatusPropComponent. Entities with neither component add no rows.
        /// </summary>
        public static List<ViewPropItem> CalcSkillViewProps(int skillId, int level, int rank)
        {
            List<ViewPropItem> viewPropList = new List<ViewPropItem>();
            SkillInfo skillInfo = SkillManager.Instance.GetInfo(skillId);
            Dictionary<PropType, int> props;
            props = BattleFormula.CalcSkillPassiveProps(skillInfo, level, rank);
            FillViewProp(0, props, viewPropList);
            foreach (var item in skillInfo.ViewPropEntities)
            {
                EcEntity entity = EntityManager.Instance.GetPrefab(item);
                SkillComponent skill = entity.GetComponent<SkillComponent>();
                if (skill != null)
                {
                    props = BattleFormula.CalcSkillProps(skill.Info.PropCfg, level, rank);
                    FillViewProp(item, props, viewPropList);
                    continue;
                }
                StatusPropComponent status = entity.GetComponent<StatusPropComponent>();
                if (status != null)
                {
                    props = BattleFormula.CalcSkillProps(status.Info.PropCfg, level, rank);
                    FillViewProp(item, props, viewPropList);
                }
            }
            return viewPropList;
        }

        /// <summary>
        /// Skips flat skill value properties, because each one is appended to its percent
        /// property's text as " + value" when non-zero. PropName first becomes a class-specific key
        /// such as 123.Attack when classId is positive. It falls back to the generic
        /// PropType.Attack form whenever LanguageManager has no text for the current name.
        /// </summary>
        private static void FillViewProp(int classId, Dictionary<PropType, int> props, List<ViewPropItem> viewPropList)
        {
            foreach (var kv in props)
            {
                if (BattleFormula.IsSkillValueProp(kv.Key))
                {
                    continue;
                }
                ViewPropItem viewProp = new ViewPropItem();
                viewProp.PropValue = PropCfgManager.Instance.GetText(kv.Key, kv.Value);
                if (BattleFormula.IsSkillPercentProp(kv.Key))
                {
                    int skillValue = 0;
                    PropType valueProp = BattleFormula.SkillPercentPropToValueProp(kv.Key);
                    props.TryGetValue(valueProp, out skillValue);
                    if (skillValue != 0)
                    {
                        viewProp.PropValue += " + " + PropCfgManager.Instance.GetText(valueProp, skillValue);
                    }
                }
                if (classId > 0)
                {
                    viewProp.PropName = (classId).ToString() + "." + kv.Key.ToString();
                }
                if (!LanguageManager.Instance.HasText(viewProp.PropName))
                {
                    viewProp.PropName = typeof(PropType).Name + "." + kv.Key.ToString();
                }
                viewPropList.Add(viewProp);
            }
        }

        public static string GetSkillFunctionDesc(int id, int level, int rank)
        {
            // Fetches the template skill_func_desc_{id} and replaces each {key} placeholder with
            // the text for that key. The non-greedy match keeps {a}{b} as two separate
            // placeholders. Replace covers every repeat of a placeholder at once.
            string text = LanguageManager.Instance.GetText(string.Format("skill_func_desc_{0}", id));
            MatchCollection matches = Regex.Matches(text, @"{(.*?)}");
            foreach (Match match in matches)
            {
                text = text.Replace(match.Groups[0].Value, LanguageManager.Instance.GetText(match.Groups[1].Value));
            }
            return text;
        }

        public static string GetStageStateDesc(int stageClassId, int state)
        {
            return LanguageManager.Instance.GetText(string.Format("ss_desc_{0}_{1}", stageClassId, state));
        }

        public static string GetPictureName(int pictureId)
        {
            return LanguageManager.Instance.GetText(string.Format("picture_{0}", pictureId));
        }
        public static string GetStageName(int stageId)
        {
            return LanguageManager.Instance.GetText(string.Format("stage_{0}", stageId));
        }
        public static string GetStageDesc(int stageId)
        {
            return LanguageManager.Instance.GetText(string.Format("stage_desc_{0}", stageId));
        }
        public static string GetItemRankText(int rank)
        {
            return LanguageManager.Instance.GetText(string.Format("item_rank_{0}", rank));
        }
        public static string GetItemQualityText(Quality quality)
        {
            return LanguageManager.Instance.GetEnumName(quality);
        }

        public static string GetSkillRankText(int rank)
        {
            // Below rank 6, a skill rank is shown by its quality name, matching the three-rank
            // steps; from rank 6 on, by the per-rank item text.
            if (rank < 6)
            {
                return GetItemQualityText(Rank2Quality(rank));
            }
            return GetItemRankText(rank);
        }

        public static string GetPlayerImage(string icon)
        {
            return "Character/" + icon;
        }
        public static string GetPlayerIcon(string icon)
        {
            return "CharacterIcon/" + icon;
        }

        public static string GetMonsterIcon(int id)
        {
            return string.Format("Monster/{0}", id);
        }

        public static Difficulty CalcDifficulty(int playerLevel, int monsterLevel)
        {
            // Rates a monster by its level minus the player's level, using bands that widen with
            // player level. Each step is one level up to player level 5, two levels up to 10, and
            // three levels beyond that. The easy bands are tested first, and Normal covers the
            // remaining gap. For example, player 8 against monster 13 gives delta 5, which is
            // Nightmare in the middle band.
            int delta = monsterLevel - playerLevel;

            if (playerLevel <= 5)
            {
                if (delta <= -4)
                {
                    return Difficulty.Brainless_2;
                }
                else if (delta <= -3)
                {
                    return Difficulty.Brainless_1;
                }
                else if (delta <= -2)
                {
                    return Difficulty.Brainless;
                }
                else if (delta <= -1)
                {
                    return Difficulty.Easy;
                }
                else if (delta >= 3)
                {
                    return Difficulty.Hell;
                }
                else if (delta >= 2)
                {
                    return Difficulty.Nightmare;
                }
                else if (delta >= 1)
                {
                    return Difficulty.Hard;
                }
                else
                {
                    return Difficulty.Normal;
                }
            }
            else if (playerLevel <= 10)
            {
                if (delta <= -8)
                {
                    return Difficulty.Brainless_2;
                }
                else if (delta <= -6)
                {
                    return Difficulty.Brainless_1;
                }
                else if (delta <= -4)
                {
                    return Difficulty.Brainless;
                }
                else if (delta <= -2)
                {
                    return Difficulty.Easy;
                }
                else if (delta >= 6)
                {
                    return Difficulty.Hell;
                }
                else if (delta >= 4)
                {
                    return Difficulty.Nightmare;
                }
                else if (delta >= 2)
                {
                    return Difficulty.Hard;
                }
                else
                {
                    return Difficulty.Normal;
                }
            }
            else
            {
                if (delta <= -12)
                {
                    return Difficulty.Brainless_2;
                }
                else if (delta <= -9)
                {
                    return Difficulty.Brainless_1;
                }
                else if (delta <= -6)
                {
                    return Difficulty.Brainless;
                }
                else if (delta <= -3)
                {
                    return Difficulty.Easy;
                }
                else if (delta >= 9)
                {
                    return Difficulty.Hell;
                }
                else if (delta >= 6)
                {
                    return Difficulty.Nightmare;
                }
                else if (delta >= 3)
                {
                    return Difficulty.Hard;
                }
                else
                {
                    return Difficulty.Normal;
                }
            }
        }

        public static int CheckNameLegal(string name)
        {
            // Returns 0 for an accepted name, otherwise an ErrCode. Names are rejected when null
            // or empty, longer than 32 UTF-16 characters, containing a space, or containing any
            // listed ASCII or full-width punctuation mark.
            if (string.IsNullOrEmpty(name))
            {
                return ErrCode.PLAYER_NAME_NOT_EMPTY;
            }
            if (name.Length > 32)
            {
                return ErrCode.PLAYER_NAME_TOO_LONG;
            }
            if (name.Contains(" "))
            {
                return ErrCode.PLAYER_NAME_TOO_ILLEGAL;
            }
            string patten = @"[`~!@#$^&*()=|{}':%;',\[\].<>/?~！@#￥……&*（）——|{}【】‘；：”“'。，、？]";
            Regex rg = new Regex(patten);
            // IsMatch rejects the name if any single listed character appears anywhere in it.
            if (rg.IsMatch(name))
            {
                return ErrCode.PLAYER_NAME_TOO_ILLEGAL;
            }
            return 0;
        }
    }
}
