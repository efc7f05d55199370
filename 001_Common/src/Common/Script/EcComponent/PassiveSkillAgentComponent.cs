/*
 * Holds the entity's passive statuses as a map from status class id to ItemParamSkill, which
 * carries Level and Rank, serialized under key 0. EquipPassiveStatus inserts or replaces an entry,
 * raises OnPassiveStatusUpdated with the class id, then calls Dirty. The BattleComponent reference
 * is looked up lazily and cached. The info type declares its own separate StatusDatas dictionary.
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
    public class PassiveSkillAgentComponentInfo : EcComponentInfo
    {
        public Dictionary<int,ItemParamSkill> StatusDatas=new Dictionary<int, ItemParamSkill>();
    }
    
    [MessagePackObject]
    [Require(typeof(BattleComponent))]
    public class PassiveSkillAgentComponent : EcComponent<PassiveSkillAgentComponentInfo>
    {
        [Key(0)]
        public Dictionary<int,ItemParamSkill> StatusDatas
        {
            get { return _StatusDatas; }
            set
            {
                _StatusDatas = value;
                Dirty();
            }
        }

        private Dictionary<int,ItemParamSkill> _StatusDatas=new Dictionary<int, ItemParamSkill>();

        [JsonIgnore]
        [IgnoreMember]
        public BattleComponent BattleComponent
        {
            get
            {
                if (Equals(_BattleComponent, null))
                {
                    _BattleComponent = GetComponent<BattleComponent>();
                }

                return _BattleComponent;
            }
        }

        private BattleComponent _BattleComponent;
        
        
        public event System.Action<int> OnPassiveStatusUpdated;
        
        /// <summary>
        /// Builds a new ItemParamSkill from level and rank and delegates, so an existing entry for
        /// this class id is replaced, not merged.
        /// </summary>
        public void EquipPassiveStatus(int statusClassId, int level,int rank)
        {
            ItemParamSkill param = new ItemParamSkill();
            param.Level = level;
            param.Rank = rank;
            EquipPassiveStatus(statusClassId, param);
        }

        /// <summary>
        /// Subscribers run before Dirty and already see the new parameters.
        /// </summary>
        public void EquipPassiveStatus(int statusClassId, ItemParamSkill param)
        {
            StatusDatas[statusClassId] = param;
            OnPassiveStatusUpdated?.Invoke(statusClassId);
            
            Dirty();
        }

        /// <summary>
        /// Uses the indexer, so an unknown class id throws KeyNotFoundException.
        /// </summary>
        public ItemParamSkill GetStatusParam(int classId)
        {
            return StatusDatas[classId];
        }

        public override ushort GetOpCode()
        {
            return (ushort) OpCode.PassiveSkillAgentComponent;
        }
    }
}
