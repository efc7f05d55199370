/*
 * Computes an entity's final stats. It starts from a level table selected by PropId and
 * LevelComponent.Level and scaled by PropFactors. It then adds the serialized base Props and every
 * status bonus in StatusProps. The result goes to FinalProps, and OnPropUpdated is raised. Awake
 * caches LevelComponent and does the first computation. Before Awake, changes only accumulate, and
 * GetProp has no FinalProps to read.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;

namespace Common
{
    [Serializable]
    public class PropComponentInfo : EcComponentInfo
    {
        public int PropId;
        public Dictionary<PropType, int> PropFactors;
    }
    
    [MessagePackObject]
    [ExplicitOpcode((ushort) OpCode.PropComponent)]
    public class PropComponent : EcComponent<PropComponentInfo>
    {
        [Key(0)]
        public Dictionary<PropType, int> Props
        {
            get { return _Props; }
            set
            {
                _Props = value;
                Dirty();
            }
        }

        private Dictionary<PropType, int> _Props = new Dictionary<PropType, int>();
        /// <summary>
        /// Status bonuses keyed by status id; they are not serialized and only shape FinalProps.
        /// </summary>
        [IgnoreMember]
        [JsonIgnore]
        public Dictionary<int, Dictionary<PropType, int>> StatusProps = new Dictionary<int, Dictionary<PropType, int>>();

        [IgnoreMember]
        [JsonIgnore]
        public Dictionary<PropType, int> FinalProps;

        [Key(1)]
        public ElementType ElementType
        {
            get { return _ElementType; }
            set
            {
                _ElementType = value;
                Dirty();
            }
        }

        private ElementType _ElementType;

        private LevelComponent LevelComp;
        
        public delegate void PropDel(PropComponent propComp);
        public event PropDel OnPropUpdated;


        public override void Awake()
        {
            LevelComp = GetComponent<LevelComponent>();
            UpdateFinalProps();
        }

        /// <summary>
        /// When called before Awake, this only accumulates Props; the first UpdateFinalProps in
        /// Awake then includes them.
        /// </summary>
        public void Init(Dictionary<PropType, int> props, ElementType elementType)
        {
            AddProps(props);
            ElementType = elementType;
        }

        /// <summary>
        /// Replaces Props with the sum returned by BattleFormula.AddProps, so the setter and the
        /// explicit call both run Dirty. The recompute waits until Awaked.
        /// </summary>
        public void AddProps(Dictionary<PropType, int> props)
        {
            Props = BattleFormula.AddProps(Props, props);
            if (Awaked)
            {
                UpdateFinalProps();
            }

            Dirty();
        }

        /// <summary>
        /// A second add with the same statusId throws from Dictionary.Add. Removing an unknown id
        /// does nothing besides the recompute.
        /// </summary>
        public void AddStatusProps(int statusId, Dictionary<PropType, int> props)
        {
            StatusProps.Add(statusId, props);
            if (Awaked)
            {
                UpdateFinalProps();
            }
        }

        public void RemoveStatusProps(int statusId)
        {
            StatusProps.Remove(statusId);
            if (Awaked)
            {
                UpdateFinalProps();
            }
        }

        /// <summary>
        /// Reads FinalProps, so the value reflects the most recent recompute, which happens at
        /// Awake or after a later change.
        /// </summary>
        public float GetProp(PropType propType)
        {
            return BattleFormula.GetProp(FinalProps, propType);
        }

        //重新计算最终属性值
        private void UpdateFinalProps()
        {
            // A PropId of 0 or less skips the level table, so final stats are just Props plus
            // status bonuses. A positive PropId needs LevelComponent, since LevelComp.Level is
            // read.
            if (Info.PropId <= 0)
            {
                FinalProps = new Dictionary<PropType, int>();
            }
            else
            {
                var propData = LevelPropManager.Instance.GetProps(Info.PropId, LevelComp.Level);
                if (!Equals(propData,null))
                {
                    FinalProps = BattleFormula.ScaleProps(propData, Info.PropFactors, false);
                }
                else
                {
                    // A missing table entry is logged and treated as an empty base instead of
                    // failing.
                    LogUtils.Error($"Prop not found, classId:{Entity.ClassId} propId:{Info.PropId} level:{LevelComp.Level}");
                    FinalProps = new Dictionary<PropType, int>();
                }
                
            }

            // Adds the layers in order: the scaled table, then the base Props, then each status
            // bonus.
            FinalProps = BattleFormula.AddProps(FinalProps, Props);
            foreach (var kv in StatusProps)
            {
                FinalProps = BattleFormula.AddProps(FinalProps, kv.Value);
            }

            if (OnPropUpdated != null)
            {
                OnPropUpdated.Invoke(this);
            }
        }

        public override ushort GetOpCode()
        {
            return (ushort) OpCode.PropComponent;
        }
    }
}
