/*
 * Holds an entity's equipped skills as a list of SkillData and works out which of them are off
 * cooldown. Each SkillData stores a skill class id, its item parameters and the round it was last
 * used. Init resolves the skill and hit prefabs, and Update recomputes its properties from the
 * owner's battle stats. SkillAgentComponent initializes every skill on Start, recomputes them all
 * whenever the battle component's properties change, and unsubscribes on End. Cooldown checks
 * compare RoundComponent's current round with each skill's LastRound, so Start must have run
 * before the skill queries are used.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
namespace Common
{
    [System.Serializable]
    [ExplicitOpcode(1504)]
    [MessagePack.MessagePackObject]
    public class SkillData : MySerializable
    {
        [MessagePack.Key(0)]
        public int SkillClassId;
        [MessagePack.Key(1)]
        public ItemParamSkill Param;
        /// <summary>
        /// Serialized through the LastRound property's Key(2), not directly.
        /// </summary>
        private int _LastRound = 0;

        /// <summary>
        /// These derived values are not serialized and are rebuilt by Init and Update.
        /// </summary>
        [MessagePack.IgnoreMember]
        [Newtonsoft.Json.JsonIgnore]
        public SourceInfo SourceInfo;
        [MessagePack.IgnoreMember]
        [Newtonsoft.Json.JsonIgnore]
        public Dictionary<PropType, int> Props;
        [MessagePack.IgnoreMember]
        [Newtonsoft.Json.JsonIgnore]
        [UnityEngine.HideInInspector]
        public SkillComponentInfo SkillCompInfo;
        [MessagePack.IgnoreMember]
        [Newtonsoft.Json.JsonIgnore]
        [UnityEngine.HideInInspector]
        public List<HitComponentInfo> HitInfoList = new List<HitComponentInfo>();

        public event Action<SkillData> OnSkillPropUpdated;
        public event Action<SkillData> OnLastRoundUpdated;

        [MessagePack.Key(2)]
        public int LastRound
        {
            get
            {
                return _LastRound;
            }
            // Every assignment raises OnLastRoundUpdated, even when the value does not change.
            set
            {
                _LastRound = value;
                if (OnLastRoundUpdated != null)
                {
                    OnLastRoundUpdated(this);
                }
            }
        }

        /// <summary>
        /// A missing skill prefab returns before Update, leaving SkillCompInfo and Props unset; a
        /// missing hit prefab only drops that one hit.
        /// </summary>
        public void Init(BattleComponent battleComp)           
        {
            var skillComp = EntityManager.Instance.GetPrefab<SkillComponent>(SkillClassId);
            if (skillComp == null)
            {
                LogUtils.Error(string.Format("Skill not exist, classId:{0}", SkillClassId));
                return;
            }
            this.SkillCompInfo = skillComp.Info;
            // HitInfoList is appended to, not cleared, so a second Init on the same SkillData
            // lists each hit again.
            foreach (var hitInfo in this.SkillCompInfo.HitList)
            {
                var hitComp = EntityManager.Instance.GetPrefab<HitComponent>(hitInfo.ClassId);
                if (hitComp == null)
                {
                    LogUtils.Error(string.Format("Hit not exist, skillClassId:{0} hitId:{1}", SkillClassId, hitInfo.ClassId));
                    continue;
                }
                this.HitInfoList.Add(hitComp.Info);
            }
            Update(battleComp);
        }

        public void Update(BattleComponent battleComp)
        {
            // Needs SkillCompInfo from a successful Init; without it, reading PropCfg throws.
            this.SourceInfo = new SourceInfo(battleComp, Param);
            var skillProps =
                BattleFormula.CalcSkillProps(this.SkillCompInfo.PropCfg, this.SourceInfo.GetSkillLevel(), this.SourceInfo.ParamSkill.Rank);
            this.Props = BattleFormula.AddProps(this.SourceInfo.Props, skillProps);
            if (OnSkillPropUpdated != null)
            {
                OnSkillPropUpdated(this);
            }
        }

        public override ushort GetOpCode()
        {
            return 1504;
        }
    }


    [System.Serializable]
    public class SkillAgentComponentInfo : EcComponentInfo
    {
        public List<SkillData> SkillDatas;
    }

    [Require(typeof(BattleComponent))]
    [ExplicitOpcode(206)]
    [MessagePack.MessagePackObject]
    public class SkillAgentComponent : EcComponent<SkillAgentComponentInfo>
    {
        private List<SkillData> _SkillDatas = new List<SkillData>();
        [MessagePack.Key(0)]
        public List<SkillData> SkillDatas
        {
            get
            {
                return _SkillDatas;
            }
            // Replacing the whole list marks the component dirty, but the new skills are not
            // initialized here.
            set
            {
                _SkillDatas = value;
                Dirty();
            }
        }

        /// <summary>
        /// Assigned in Start and read by the cooldown queries, so they are null until the component
        /// has started.
        /// </summary>
        private RoundComponent RoundComponent;
        private ActionAgentComponent ActionAgent;

        [MessagePack.IgnoreMember]
        [Newtonsoft.Json.JsonIgnore]
        public BattleComponent BattleComponent { get; set; }

        public event Action<int> OnSkillUpdated;

        public override void Start()
        {
            RoundComponent = GetComponent<RoundComponent>();
            ActionAgent = GetComponent<ActionAgentComponent>();
            BattleComponent = GetComponent<BattleComponent>();
            // Removed again in End; a component that never started gets no End call from the base
            // lifecycle, which matches never having subscribed.
            BattleComponent.PropComponent.OnPropUpdated += PropComponent_OnPropUpdated;
            foreach (var skillData in this.SkillDatas)
            {
                skillData.Init(BattleComponent);
            }
        }

        public void EquipSkill(int index, int skillId, int level, int rank)
        {
            // Builds item parameters from level and rank and hands them to the other overload.
            var skillParam = new ItemParamSkill();
            skillParam.Level = level;
            skillParam.Rank = rank;
            EquipSkill(index, skillId, skillParam);
        }

        public void EquipSkill(int index, int skillId, ItemParamSkill param)
        {
            SkillData skillData = new SkillData();
            skillData.SkillClassId = skillId;
            skillData.Param = param;
            // Before Start, BattleComponent is unset, so the skill stays uninitialized here and is
            // initialized later by Start with the rest of the list.
            if (this.BattleComponent != null)
            {
                skillData.Init(this.BattleComponent);
            }
            // An index at or past the end appends, so index 5 on a two-skill list fills slot 2
            // while OnSkillUpdated still reports 5.
            if (index >= this.SkillDatas.Count)
            {
                this.SkillDatas.Add(skillData);
            }
            else
            {
                this.SkillDatas[index] = skillData;
            }
            if (OnSkillUpdated != null)
            {
                OnSkillUpdated(index);
            }
            Dirty();
        }

        public override void End(MySerializable userData)
        {
            BattleComponent.PropComponent.OnPropUpdated -= PropComponent_OnPropUpdated;
        }

        private void PropComponent_OnPropUpdated(Common.PropComponent propComp)
        {
            foreach (var skillData in this.SkillDatas)
            {
                skillData.Update(this.BattleComponent);
            }
        }

        /// <summary>
        /// Returns the list indices of skills whose action type the action agent can start and
        /// whose cooldown has passed; with a cooldown of 2 and LastRound 3, round 5 gives 5 - 3 =
        /// 2, not above 2, so the skill is skipped, and round 6 makes it usable.
        /// </summary>
        public List<int> FindUsableSkills()
        {
            var usableSkills = new List<int>();
            for (int i = 0; i < this.SkillDatas.Count; i++)
            {
                SkillData skill = this.SkillDatas[i];
                if (!this.ActionAgent.CanStart(skill.SkillCompInfo.ActionType))
                {
                    continue;
                }
                //判断技能CD
                var skillCD = BattleFormula.SkillCD(skill.Props);
                if (RoundComponent.Round - skill.LastRound <= skillCD)
                {
                    continue;
                }
                usableSkills.Add(i);
            }
            return usableSkills;
        }

        //获得下一回合可用的技能
        public int FindNextRoundUsableSkill()
        {
            // Unlike FindUsableSkills, this ignores whether the action agent can start the skill
            // and returns only the first match, or -1 if none qualifies.
            for (int i = 0; i < SkillDatas.Count; i++)//对技能表进行遍历查找
            {
                SkillData skill = SkillDatas[i];
                var skillCD = BattleFormula.SkillCD(skill.Props);//计算技能的技能CD
                if (RoundComponent.Round + 1 - skill.LastRound > skillCD)
                {
                    //判断下回合的技能恢复加当前回合数减去上次释放的回合数是否大于技能的CD时间
                    return i;//如果大于则返回技能表的索引值
                }
            }
            return -1;
        }

        public SkillData GetSkillData(int index)
        {
            // An index outside the list throws rather than returning null.
            return this.SkillDatas[index];
        }

        public void NotifySkillApply(SkillComponent skill)
        {
            // Without a RoundComponent no use is recorded; otherwise the skill's SkillIndex
            // selects the slot that gets the current round.
            if (RoundComponent == null)
            {
                return;
            }
            SkillUpdateLastRound(skill.SkillIndex, RoundComponent.Round);
        }


        public void SkillUpdateLastRound(int index, int round)
        {
            // Raises the SkillData's OnLastRoundUpdated first, then this component's OnDirty.
            SkillDatas[index].LastRound = round;
            Dirty();
        }

        public override ushort GetOpCode()
        {
            return 206;
        }
    }
}
