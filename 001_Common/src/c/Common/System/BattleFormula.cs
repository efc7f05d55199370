/*
 * Computes battle results and builds property dictionaries keyed by PropType. Damage makes a block
 * roll, then a crit roll, through RandomJudge, and then applies the staged damage formula. The
 * Calc*Props methods fetch per-level tables from LevelPropManager, scale them with ScaleProps and
 * combine them with MergeProps or AddProps. Every formula reads values through GetProp, which
 * falls back to the configured default when a key is absent and divides by 10000 when the property
 * is configured as a float, so stored values stay integers. CalcCharacterAllProps stacks
 * profession, equipment and passive-skill properties, then turns percentage bonuses into flat
 * values against the base stats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    public class BattleFormula
    {
        /// <summary>
        /// Returns the final integer damage and reports through isCrit and isBlock which rolls
        /// succeeded. A blocked hit can never crit, because the crit roll is skipped when the block
        /// roll passes. Block example: target Block 100 against source Precise plus BasePrecise of
        /// 500, with no percent modifiers, gives 100*0.5/500 = 0.1. RandomJudge then passes on a
        /// draw of 0.1 or less. Float-configured percent properties arrive already divided by 10000
        /// from GetProp.
        /// </summary>
        public static int Damage(Dictionary<PropType, int> sourceProps, ElementType sourceEleType, Dictionary<PropType, int> targetProps, ElementType targetEleType, PropType skillDamagePercentProp, out bool isCrit, out bool isBlock)
        {
            // 双方属性数据
            float targetBlock = GetProp(targetProps, PropType.Block);
            float sourcePrecise = GetProp(sourceProps, PropType.Precise) + GetProp(sourceProps, PropType.BasePrecise);
            // 格挡率
            float blockRate = targetBlock * 0.5f / sourcePrecise + GetProp(targetProps, PropType.BlockPercent) - GetProp(sourceProps, PropType.BlockAvoidPercent);
            // 格挡判定
            isBlock = RandomJudge(blockRate);
            // 暴击判定
            if (isBlock)
            {
                isCrit = false;
            }
            else
            {
                float sourceCritRate = GetProp(sourceProps, PropType.CritRate);
                float targetCritAvoid = GetProp(targetProps, PropType.CritAvoid) + GetProp(targetProps, PropType.BaseCritAvoid);
                // Crit example: CritRate 200 against CritAvoid plus BaseCritAvoid of 475 gives
                // 200*0.475/475 + 0.05 = 0.25. The attacker's flat CritRatePercent is then added
                // and the target's CritAvoidPercent subtracted.
                float critRate = sourceCritRate * 0.475f / targetCritAvoid + 0.05f + GetProp(sourceProps, PropType.CritRatePercent) - GetProp(targetProps, PropType.CritAvoidPercent);
                isCrit = RandomJudge(critRate);
            }
            float dmg = 0.0f;
            // 步骤1: 取双方属性值
            float sourceAttack = GetProp(sourceProps, PropType.Attack);
            float targetDefence = GetProp(targetProps, PropType.Defence);
            // 步骤2: (技能伤害% + 技能伤害%附加值)*攻击力
            float skillDmgPercent = GetProp(sourceProps, skillDamagePercentProp);
            // The skill percent property scales attack before the flat add, so the flat add is not
            // multiplied. With Attack 1000, a skill percent of 1.5 and a flat add of 200, attack
            // becomes 1700.
            sourceAttack *= skillDmgPercent;
            // The flat companion property is found by offset: percent ids 200–209 map to value ids
            // 210–219.
            var skillDamageValueProp = SkillPercentPropToValueProp(skillDamagePercentProp);
            float skillDmgAdd = GetProp(sourceProps, skillDamageValueProp);
            // The adjusted attack then feeds attack*attack/(attack+defence), so defence equal to
            // attack halves damage. For example, 1700 against 1700 defence gives 850 before the
            // percentage and flat adjustments.
            sourceAttack += skillDmgAdd;
            // 步骤3: 攻击力*攻击力/(防御力 +攻击力)
            float rawDmg = sourceAttack * sourceAttack / (sourceAttack + targetDefence);
            // 步骤4: 原始伤害*(1+伤害加成%)*(1-目标减伤%)+伤害附加值-目标减伤值
            rawDmg = rawDmg * (1.0f + GetProp(sourceProps, PropType.DmgAddPercent)) * (1.0f - GetProp(targetProps, PropType.DmgReducePercent)) + GetProp(sourceProps, PropType.DmgAdd) - GetProp(targetProps, PropType.DmgReduce);
            // 步骤5: ((步骤4伤害值)*(1+暴伤%-暴抗%))(只有暴击存在时才会触发)
            if (isCrit)
            {
                // The crit multiplier applies to the value after the percentage and flat
                // adjustments. A CritPowerPercent of 0.5 against a CritDefPercent of 0.2
                // multiplies by 1.3.
                rawDmg *= 1.0f + GetProp(sourceProps, PropType.CritPowerPercent) - GetProp(targetProps, PropType.CritDefPercent);
            }

            // 步骤6: ((步骤5伤害值)*(1-格挡减伤%+穿甲%))(只有格挡存在时才会触发)
            if (isBlock)
            {
                // Block cuts damage by the target's block percent, offset by the attacker's
                // penetration. A block of 0.4 with penetration 0.1 keeps 70 percent.
                rawDmg *= 1.0f - GetProp(targetProps, PropType.BlockValuePercent) + GetProp(sourceProps, PropType.BlockPenetratePercent);
            }

            // Negative results from large flat reductions clamp to zero, and the cast truncates
            // toward zero, so 849.9 becomes 849.
            return (int)Math.Max(0.0f, rawDmg);
        }

        /// <summary>
        /// 是否为技能威力属性
        /// </summary>
        public static bool IsSkillPercentProp(PropType propType)
        {
            // Skill percent properties are exactly ids 200 through 209.
            if ((int)propType >= 200 && (int)propType < 200 + 10)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 是否为技能威力数值属性
        /// </summary>
        public static bool IsSkillValueProp(PropType propType)
        {
            // Flat skill value properties are ids 210 through 219, the ten slots after the percent
            // range.
            if ((int)propType >= 210 && (int)propType < 210 + 10)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 技能威力属性转换为技能威力数值属性
        /// </summary>
        public static PropType SkillPercentPropToValueProp(PropType propType)
        {
            // Applies no range check: any id passed in is shifted by ten, so callers pass a
            // percent property from 200–209.
            return propType + 10;
        }

        /// <summary>
        /// Returns Const.ElementTypeFactor when the attacker's element counters the defender, and
        /// 1.0 otherwise. Hundun counters every element except Hundun. The five elements form the
        /// cycle Jin→Mu→Tu→Shui→Huo→Jin. Yin and Yang counter each other. Any source element
        /// without a case returns 1.0.
        /// </summary>
        public static float ElementTypeAttackFactor(ElementType sourceType, ElementType targetType)
        {
            switch (sourceType)
            {
                case ElementType.Hundun:
                    {
                        if (targetType != ElementType.Hundun)
                        {
                            return Const.ElementTypeFactor;
                        }
                        else
                        {
                            return 1.0f;
                        }
                    }
                case ElementType.Jin:
                    {
                        if (targetType == ElementType.Mu)
                        {
                            return Const.ElementTypeFactor;
                        }
                        else
                        {
                            return 1.0f;
                        }
                    }
                case ElementType.Mu:
                    {
                        if (targetType == ElementType.Tu)
                        {
                            return Const.ElementTypeFactor;
                        }
                        else
                        {
                            return 1.0f;
                        }
                    }
                case ElementType.Shui:
                    {
                        if (targetType == ElementType.Huo)
                        {
                            return Const.ElementTypeFactor;
                        }
                        else
                        {
                            return 1.0f;
                        }
                    }
                case ElementType.Huo:
                    {
                        if (targetType == ElementType.Jin)
                        {
                            return Const.ElementTypeFactor;
                        }
                        else
                        {
                            return 1.0f;
                        }
                    }
                case ElementType.Tu:
                    {
                        if (targetType == ElementType.Shui)
                        {
                            return Const.ElementTypeFactor;
                        }
                        else
                        {
                            return 1.0f;
                        }
                    }
                case ElementType.Yin:
                    {
                        if (targetType == ElementType.Yang)
                        {
                            return Const.ElementTypeFactor;
                        }
                        else
                        {
                            return 1.0f;
                        }
                    }
                case ElementType.Yang:
                    {
                        if (targetType == ElementType.Yin)
                        {
                            return Const.ElementTypeFactor;
                        }
                        else
                        {
                            return 1.0f;
                        }
                    }
                default:
                    return 1.0f;
            }
        }

        /// <summary>
        /// Adds to baseRate a term set by the ratio of the attacker's effect rate to the defender's
        /// effect dodge. Equal totals give 2x/(2x)-1 = 0, leaving baseRate unchanged. A rate of 300
        /// against a dodge of 100 adds 2*300/400-1 = 0.5. With nonnegative totals the term stays
        /// between -1 and 1.
        /// </summary>
        public static float EffectRate(Dictionary<PropType, int> sourceProps, Dictionary<PropType, int> targetProps, float baseRate)
        {
            float sourceEffectRate = GetProp(sourceProps, PropType.BaseEffectRate) + GetProp(sourceProps, PropType.EffectRate);
            // 目标效果闪避
            float targetEffectDodge = GetProp(targetProps, PropType.BaseEffectDodge) + GetProp(targetProps, PropType.EffectDodge);
            return baseRate + 2 * sourceEffectRate / (sourceEffectRate + targetEffectDodge) - 1;
        }

        public static float CalcRoundInterval(Dictionary<PropType, int> props)
        {
            // Maps speed onto an interval that is 10 at speed 0 and falls toward 3 as speed grows.
            // Speed 100 gives 100/200*7+3 = 6.5.
            return BattleFormula.InverseCurve(BattleFormula.GetProp(props, PropType.Speed), 3.0f, 10.0f, 100.0f);
        }

        /// <summary>
        /// 技能CD
        /// </summary>
        public static int SkillCD(Dictionary<PropType, int> props)
        {
            // Reads CD through GetProp, so a float-configured CD is truncated to int after the
            // divide by 10000.
            return (int)GetProp(props, PropType.CD);
        }

        /// <summary>
        /// Multiplier applied to equipment main and secondary values by item rank 0 to 14, with
        /// rank 6 as the 1.0 baseline. An unlisted rank logs an error and falls back to 0.35, the
        /// rank 2 value.
        /// </summary>
        public static float GetEquipRankFactor(int rank)
        {
            switch (rank)
            {
                case 0:
                    return 0.25f;
                case 1:
                    return 0.30f;
                case 2:
                    return 0.35f;
                case 3:
                    return 0.50f;
                case 4:
                    return 0.60f;
                case 5:
                    return 0.70f;
                case 6:
                    return 1.00f;
                case 7:
                    return 1.25f;
                case 8:
                    return 1.50f;
                case 9:
                    return 2.00f;
                case 10:
                    return 2.50f;
                case 11:
                    return 3.00f;
                case 12:
                    return 4.00f;
                case 13:
                    return 5.00f;
                case 14:
                    return 6.00f;
                default:
                    LogUtils.Error(string.Format("GetEquipRankFactor Unsupported rank:{0}", rank));
                    return 0.35f;
            }
        }

        /// <summary>
        /// Passive skill rank multiplier. Only ranks 0 and 3, then 6 and up, are listed, matching
        /// Formula.CalcPlayerSkillNextRank, which steps 0→3→6 and then by one. Other ranks log an
        /// error and use the rank 0 value of 0.40.
        /// </summary>
        public static float GetSkillPassiveRankFactor(int rank)
        {
            switch (rank)
            {
                case 0:
                    return 0.40f;
                case 3:
                    return 0.65f;
                case 6:
                    return 1.00f;
                case 7:
                    return 1.25f;
                case 8:
                    return 1.50f;
                case 9:
                    return 2.00f;
                case 10:
                    return 2.50f;
                case 11:
                    return 3.00f;
                case 12:
                    return 4.00f;
                case 13:
                    return 5.00f;
                case 14:
                    return 6.00f;
                default:
                    LogUtils.Error(string.Format("GetSkillRankFactor Unsupported rank:{0}", rank));
                    return 0.40f;
            }
        }

        /// <summary>
        /// Active skill rank multiplier, using the same rank steps as the passive table, with 1.0
        /// at rank 6. Unlisted ranks log an error and return 0.40.
        /// </summary>
        public static float GetSkillActiveRankFactor(int rank)
        {
            switch (rank)
            {
                case 0:
                    return 0.85f;
                case 3:
                    return 0.92f;
                case 6:
                    return 1.00f;
                case 7:
                    return 1.08f;
                case 8:
                    return 1.17f;
                case 9:
                    return 1.28f;
                case 10:
                    return 1.41f;
                case 11:
                    return 1.47f;
                case 12:
                    return 1.67f;
                case 13:
                    return 1.88f;
                case 14:
                    return 2.11f;
                default:
                    LogUtils.Error(string.Format("GetSkillRankFactor Unsupported rank:{0}", rank));
                    return 0.40f;
            }
        }
        public static Dictionary<PropType, int> CalcSkillProps(SkillPropCfg propCfg, float level, int rank)
        {
            // Unpacks a SkillPropCfg into the explicit overload below.
            return CalcSkillProps(propCfg.PropId, propCfg.PropFactors, propCfg.RankPropId, propCfg.RankScalePropId, level, rank);
        }

        /// <summary>
        /// Builds skill properties in four steps. First, the base table for the level is filtered
        /// to the keys in propFactors and scaled by them; keys absent from propFactors are dropped.
        /// Next, the result is scaled by the rank table, keeping keys that have no rank factor.
        /// Finally, the extra rank properties are summed in when rankPropId is positive. Factors
        /// are stored times 10000, so a factor of 15000 multiplies by 1.5.
        /// </summary>
        public static Dictionary<PropType, int> CalcSkillProps(int propId, Dictionary<PropType, int> propFactors, int rankPropId, int rankScalePropId, float level, int rank)
        {
            // 按技能属性id,查询技能属性表得技能属性
            Dictionary<PropType, int> props = LevelPropManager.Instance.GetProps(propId, level);
            // 根据技能的属性配置缩放技能属性
            props = ScaleProps(props, propFactors, true);
            // 按技能品阶属性配置，再次缩放
            Dictionary<PropType, int> rankFactorProps = LevelPropManager.Instance.GetProps(rankScalePropId, rank);
            // Passing false keeps properties that have no rank factor unchanged instead of
            // dropping them.
            props = ScaleProps(props, rankFactorProps, false);
            // 按技能品阶属性id，查询技能属性表得技能品阶额外属性，并合并上品阶额外属性
            if (rankPropId > 0)
            {
                Dictionary<PropType, int> rankProps = LevelPropManager.Instance.GetProps(rankPropId, rank);
                // MergeProps sums the values of keys present in both dictionaries.
                props = MergeProps(props, rankProps);
            }
            return props;
        }

        public static Dictionary<PropType, int> CalcSkillPassiveProps(SkillInfo skillInfo, int level, int rank)
        {
            // Returns an empty dictionary when the skill has no passive table (id zero or below).
            // Otherwise the level table is scaled by the skill's factors, dropping unlisted keys.
            // Every value is then multiplied by the passive rank factor and truncated to int.
            if (skillInfo.PassivePropId <= 0)
            {
                return new Dictionary<PropType, int>();
            }
            // 按技能属性id,查询技能属性表得技能属性
            Dictionary<PropType, int> props = LevelPropManager.Instance.GetProps(skillInfo.PassivePropId, level);
            // 根据技能的属性配置缩放技能属性
            props = ScaleProps(props, skillInfo.PassivePropFactors, true);
            // 根据被动技能品阶系数缩放技能属性
            props = ScaleProps(props, GetSkillPassiveRankFactor(rank));
            return props;
        }

        public static Dictionary<PropType, int> CalcEquipMainProps(EquipInfo equipInfo, int level, int upgradeLevel)
        {
            // The main value is the level-table value plus the upgrade-table value for the same
            // property, times the equipment rank factor, truncated. For example, 100 + 20 at rank
            // 7 gives (int)(120*1.25) = 150. The returned dictionary holds only this one property.
            int mainProp = LevelPropManager.Instance.GetProp(equipInfo.MainPropId, level, equipInfo.MainPropType);
            int upgradeProp = LevelPropManager.Instance.GetProp(equipInfo.MainUpgradePropId, upgradeLevel, equipInfo.MainPropType);
            int propValue = (int)((mainProp + upgradeProp) * GetEquipRankFactor(equipInfo.ItemInfo.Rank));
            Dictionary<PropType, int> props = new Dictionary<PropType, int>(1);
            props.Add(equipInfo.MainPropType, propValue);
            return props;
        }

        public static Dictionary<PropType, int> CalcEquipSecProps(EquipInfo equipInfo, int level, int upgradeLevel)
        {
            // Same computation as the main property, using the secondary table ids and property
            // type.
            int secProp = LevelPropManager.Instance.GetProp(equipInfo.SecPropId, level, equipInfo.SecPropType);
            int upgradeProp = LevelPropManager.Instance.GetProp(equipInfo.SecUpgradePropId, upgradeLevel, equipInfo.SecPropType);
            int propValue = (int)((secProp + upgradeProp) * GetEquipRankFactor(equipInfo.ItemInfo.Rank));
            Dictionary<PropType, int> props = new Dictionary<PropType, int>(1);
            props.Add(equipInfo.SecPropType, propValue);
            return props;
        }

        /// <summary>
        /// Each refine slot i pairs RefinePropTypes[i] with refineLevels[i], so refineLevels needs
        /// at least as many entries as RefinePropTypes. All slots read the same RefinePropId table.
        /// When two slots hold the same property, their values are summed.
        /// </summary>
        public static Dictionary<PropType, int> CalcEquipRefineProps(EquipInfo equipInfo, List<int> refineLevels)
        {
            Dictionary<PropType, int> result = new Dictionary<PropType, int>();
            for (int i = 0; i < equipInfo.RefinePropTypes.Count; ++i)
            {
                PropType propType = equipInfo.RefinePropTypes[i];
                int refineLevel = refineLevels[i];
                int propValue = LevelPropManager.Instance.GetProp(equipInfo.RefinePropId, refineLevel, propType);
                if (result.ContainsKey(propType))
                {
                    result[propType] += propValue;
                }
                else
                {
                    result.Add(propType, propValue);
                }
            }
            return result;
        }

        public static Dictionary<PropType, int> CalcEquipProps(EquipInfo equipInfo, int level, int upgradeLevel, List<int> refineLevels)
        {
            Dictionary<PropType, int> mainProps = CalcEquipMainProps(equipInfo, level, upgradeLevel);
            Dictionary<PropType, int> secProps = CalcEquipSecProps(equipInfo, level, upgradeLevel);
            Dictionary<PropType, int> refineProps = CalcEquipRefineProps(equipInfo, refineLevels);
            // Sums the main, secondary and refine properties, adding matching keys. A main Attack
            // of 150 and a refine Attack of 30 give 180.
            return MergeProps(MergeProps(mainProps, secProps), refineProps);
        }

        public static Dictionary<PropType, int> CalcCharacterProps(Profession profession, int level, Jingjie jingJie, int qi)
        {
            // Adds the profession's level table and its jingjie table, then stores qi as MaxMp.
            // The combined tables must not already contain MaxMp, since Dictionary.Add throws on a
            // duplicate key.
            ProfessionInfo professionInfo = ProfessionManager.Instance.GetInfo(profession);
            Dictionary<PropType, int> levelProps = LevelPropManager.Instance.GetProps(professionInfo.LevelPropId, level);
            Dictionary<PropType, int> jingjieProps = LevelPropManager.Instance.GetProps(professionInfo.JingjiePropId, (int)jingJie);
            Dictionary<PropType, int> props = AddProps(levelProps, jingjieProps);
            props.Add(PropType.MaxMp, qi);
            return props;
        }

        public static Dictionary<PropType, int> CalcCharacterAllProps(Profession profession, int level, Jingjie jingJie, int qi, List<ItemData> equips, List<ItemData> skills)
        {
            // Base stats come from CalcCharacterProps. Every equipped item and passive skill is
            // summed into a separate bonus dictionary. A skill level of zero or below falls back
            // to the character level.
            Dictionary<PropType, int> baseProps = CalcCharacterProps(profession, level, jingJie, qi);
            Dictionary<PropType, int> equipsProps = new Dictionary<PropType, int>();
            foreach (ItemData equip in equips)
            {
                ItemParamEquip param = equip.GetParam<ItemParamEquip>();
                Dictionary<PropType, int> equipProps = CalcEquipProps(equip.Info.PartInfo as EquipInfo, param.Level, param.UpgradeLevel, param.RefineLevel);
                equipsProps = MergeProps(equipsProps, equipProps);
            }
            foreach (ItemData skill in skills)
            {
                ItemParamSkill param = skill.GetParam<ItemParamSkill>();
                Dictionary<PropType, int> skillProps = CalcSkillPassiveProps(SkillManager.Instance.GetInfo(skill.Id), (param.Level <= 0) ? level : param.Level, param.Rank);
                equipsProps = MergeProps(equipsProps, skillProps);
            }
            // Percentage bonuses scale only the base stats, not equipment or skill flat bonuses.
            // If MaxHpPercent is float-configured, a summed 1000 reads as 0.1, so base MaxHp 1000
            // adds 100 to the flat MaxHp bonus. The percent key is then removed so it is not added
            // to the result as a raw number.
            float maxHpPercent = GetProp(equipsProps, PropType.MaxHpPercent);
            if (maxHpPercent != 0)
            {
                int maxHp = GetRawProp(baseProps, PropType.MaxHp);
                equipsProps[PropType.MaxHp] = (equipsProps.TryGetValue(PropType.MaxHp, out int added) ? added : 0) + (int)(maxHp * maxHpPercent);
                equipsProps.Remove(PropType.MaxHpPercent);
            }
            // Attack, Defence and Speed percentages follow the same pattern against their own base
            // values.
            float attackPercent = GetProp(equipsProps, PropType.AttackPercent);
            if (attackPercent != 0)
            {
                int baseAttack = GetRawProp(baseProps, PropType.Attack);
                equipsProps[PropType.Attack] = (equipsProps.TryGetValue(PropType.Attack, out int added) ? added : 0) + (int)(baseAttack * attackPercent);
                equipsProps.Remove(PropType.AttackPercent);
            }
            float defencePercent = GetProp(equipsProps, PropType.DefencePercent);
            if (defencePercent != 0)
            {
                int baseDefence = GetRawProp(baseProps, PropType.Defence);
                equipsProps[PropType.Defence] = (equipsProps.TryGetValue(PropType.Defence, out int added) ? added : 0) + (int)(baseDefence * defencePercent);
                equipsProps.Remove(PropType.DefencePercent);
            }
            float speedPercent = GetProp(equipsProps, PropType.SpeedPercent);
            if (speedPercent != 0)
            {
                int baseSpeed = GetRawProp(baseProps, PropType.Speed);
                equipsProps[PropType.Speed] = (equipsProps.TryGetValue(PropType.Speed, out int added) ? added : 0) + (int)(baseSpeed * speedPercent);
                equipsProps.Remove(PropType.SpeedPercent);
            }
            // AddProps starts each key missing from the base at its configured default, whereas
            // MergeProps starts it at zero.
            return AddProps(baseProps, equipsProps);
        }

        /// <summary>
        /// 反比例函数
        /// </summary>
        public static float InverseCurve(float input, float min, float max, float baseValue)
        {
            // Returns max at input 0 and approaches min as input grows. When input equals
            // baseValue, it returns the midpoint of min and max.
            return baseValue / (input + baseValue) * (max - min) + min;
        }

        public static bool RandomJudge(float rate)
        {
            // 随机判定
            float rand = RandomUtils.Range(0.0f, 1.0f);
            if (rate >= rand)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static float GetProp(Dictionary<PropType, int> props, PropType type)
        {
            // Returns the stored value, or the configured default for a missing key. For a
            // float-configured property the integer is divided by 10000, so 2500 becomes 0.25.
            PropCfgInfo propInfo = PropCfgManager.Instance.GetInfo(type);
            if (!props.TryGetValue(type, out int num))
            {
                num = propInfo.DefValue;
            }
            if (propInfo.Float == false)
            {
                return num;
            }
            // 如果配置为浮点数就转为浮点数
            return Int2Float(num);
        }
        /// <summary>
        /// Same lookup as GetProp but without the float conversion, for callers that keep values in
        /// stored integer form.
        /// </summary>
        public static int GetRawProp(Dictionary<PropType, int> props, PropType type)
        {
            if (!props.TryGetValue(type, out int num))
            {
                num = PropCfgManager.Instance.GetInfo(type).DefValue;
            }
            return num;
        }
        /// <summary>
        /// 两个数字都表示小于整数的数值，分别乘以10000转换为整数，进行数学计算时，需要将其转换为浮点数
        /// </summary>
        public static float Int2Float(int val)
        {
            return Formula.Int2Float(val);
        }

        public static Dictionary<PropType, int> MergeProps(Dictionary<PropType, int> props1, Dictionary<PropType, int> props2)
        {
            // Copies props1 and adds props2 into the copy, summing shared keys and treating keys
            // missing from props1 as zero. Neither input dictionary is modified.
            Dictionary<PropType, int> result = new Dictionary<PropType, int>(props1);
            foreach (KeyValuePair<PropType, int> kvp in props2)
            {
                if (!result.TryGetValue(kvp.Key, out int num))
                {
                    result.Add(kvp.Key, kvp.Value);
                }
                else
                {
                    result[kvp.Key] = num + kvp.Value;
                }
            }
            return result;
        }

        public static Dictionary<PropType, int> AddProps(Dictionary<PropType, int> props, Dictionary<PropType, int> addProps)
        {
            // Works like MergeProps, except that a key missing from props starts at its configured
            // default. A null addProps returns a plain copy of props.
            Dictionary<PropType, int> rProps = new Dictionary<PropType, int>(props);
            if (addProps == null)
            {
                return rProps;
            }
            foreach (KeyValuePair<PropType, int> kvp in addProps)
            {
                int num = GetRawProp(rProps, kvp.Key);
                rProps[kvp.Key] = num + kvp.Value;
            }
            return rProps;
        }

        /// <summary>
        /// Multiplies each value by its factor from scaleProps and truncates to int; factors are
        /// stored times 10000, so 5000 halves a value. removeUnscaled decides whether keys without
        /// a factor are dropped or copied through, so a null scaleProps yields an empty or a copied
        /// dictionary. A null props logs an error and returns null.
        /// </summary>
        public static Dictionary<PropType, int> ScaleProps(Dictionary<PropType, int> props, Dictionary<PropType, int> scaleProps, bool removeUnscaled)
        {
            if (props == null)
            {
                LogUtils.Error("ScaleProps props == null");
                return null;
            }
            if (scaleProps == null)
            {
                if (removeUnscaled)
                {
                    return new Dictionary<PropType, int>();
                }
                else
                {
                    return new Dictionary<PropType, int>(props);
                }
            }
            Dictionary<PropType, int> result = new Dictionary<PropType, int>(props.Count);
            foreach (var kvp in props)
            {
                if (!scaleProps.TryGetValue(kvp.Key, out int scale))
                {
                    if (!removeUnscaled)
                    {
                        result.Add(kvp.Key, kvp.Value);
                    }
                }
                else
                {
                    float factor = Int2Float(scale);
                    result.Add(kvp.Key, (int)(kvp.Value * factor));
                }
            }
            return result;
        }

        public static Dictionary<PropType, int> ScaleProps(Dictionary<PropType, int> props, float factor)
        {
            // Multiplies every value by one plain float factor, truncating toward zero.
            Dictionary<PropType, int> result = new Dictionary<PropType, int>(props.Count);
            foreach (var kvp in props)
            {
                result.Add(kvp.Key, (int)(kvp.Value * factor));
            }
            return result;
        }

        public static Dictionary<PropType, int> LerpProps(Dictionary<PropType, int> lProps, Dictionary<PropType, int> rProps, float t)
        {
            // Interpolates key by key with Mathf.Lerp, which clamps t to 0..1. A key present on
            // only one side counts as 0 on the other, so left 100 with right missing at t 0.5
            // gives 50.
            Dictionary<PropType, int> result = new Dictionary<PropType, int>();
            foreach (var kvp in lProps)
            {
                rProps.TryGetValue(kvp.Key, out int v);
                result.Add(kvp.Key, (int)Mathf.Lerp(kvp.Value, v, t));
            }
            foreach (var kvp in rProps)
            {
                if (!result.ContainsKey(kvp.Key))
                {
                    result.Add(kvp.Key, (int)Mathf.Lerp(0, kvp.Value, t));
                }
            }
            return result;
        }
    }
}
