/*
 * Holds a combat entity's HP, MP and faction, serialized with MessagePack under keys 0 to 2, and
 * acts as the event hub for hits, damage, kills, deaths and statuses. Awake fills Hp and Mp from
 * PropComponent's MaxHp and MaxMp. Start registers the component with the GameComponent on the
 * container's root entity, and End unregisters it. Every event is raised inside a try/catch that
 * logs the exception with the entity's ClassId and Id. A failing subscriber therefore never
 * reaches the code that set a value or called a Fire method.
 */
using System;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;

namespace Common
{
    [MessagePackObject]
    [Require(typeof(PropComponent))]
    [ExplicitOpcode((ushort) OpCode.BattleComponent)]
    public class BattleComponent : EcComponent
    {
        /// <summary>
        /// There is no equality check, so assigning the current value still calls Dirty and raises
        /// OnHpUpdate. If a handler throws, the new value stays stored. C# multicast invocation
        /// stops at the throwing handler, so later subscribers are skipped for that change.
        /// </summary>
        [Key(0)]
        public int Hp
        {
            get { return _Hp; }
            set
            {
                _Hp = value;
                Dirty();
                try
                {
                    OnHpUpdate?.Invoke(this, _Hp);
                }
                catch (Exception e)
                {
                    LogUtils.Exception($"OnHpUpdate excepiton, classId:{Entity.ClassId} id:{Entity.Id}", e);
                }
            }
        }

        private int _Hp;

        /// <summary>
        /// Follows the same rules as Hp: no equality check, Dirty first, then OnMpUpdate inside a
        /// logging try/catch.
        /// </summary>
        [Key(1)]
        public int Mp
        {
            get { return _Mp; }
            set
            {
                _Mp = value;
                Dirty();
                try
                {
                    OnMpUpdate?.Invoke(this, _Mp);
                }
                catch (Exception e)
                {
                    LogUtils.Exception($"OnMpUpdate excepiton, classId:{Entity.ClassId} id:{Entity.Id}", e);
                }
            }
        }

        private int _Mp;

        public delegate void HpUpdateDel(BattleComponent comp, int hp);

        public delegate void MpUpdateDel(BattleComponent comp, int mp);

        public delegate void DieDel(int dieId, int sourceId);

        /// <summary>
        /// HitDel and DamageDel share one parameter list; HitDel names the other party targetId and
        /// DamageDel names it sourceId.
        /// </summary>
        public delegate void HitDel(int damageId, int targetId, int hp, bool block, bool crit, Pos2d pos);

        public delegate void DamageDel(int damageId, int sourceId, int hp, bool block, bool crit, Pos2d pos);

        public delegate void KillDel(int dieId, int targetId);

        public delegate void StatusDel(int statusId, int sourceId, ActionType actionType);

        public delegate void InvokeStatusDel(int statusId, int targetId, ActionType actionType);

        public event HitDel OnHit;

        public event DamageDel OnDamage;

        public event KillDel OnKill;

        public event DieDel OnDie;

        public event StatusDel OnStatusStart;

        public event InvokeStatusDel OnInvokeStatus;

        public event HpUpdateDel OnHpUpdate;

        public event MpUpdateDel OnMpUpdate;

        /// <summary>
        /// Only stores the value and calls Dirty; no event is raised for faction changes.
        /// </summary>
        [Key(2)]
        public int Faction
        {
            get { return _Faction; }
            set
            {
                _Faction = value;
                Dirty();
            }
        }

        private int _Faction;

        /// <summary>
        /// Looked up on first access and cached afterwards; a null lookup is simply retried on the
        /// next access. JsonIgnore and IgnoreMember keep this cached reference out of both JSON and
        /// MessagePack data.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public PropComponent PropComponent
        {
            get
            {
                if (Equals(_PropComponent, null))
                {
                    _PropComponent = GetComponent<PropComponent>();
                }

                return _PropComponent;
            }
        }

        private PropComponent _PropComponent;


        /// <summary>
        /// Uses the same lazy lookup and caching as PropComponent, so it is null if the entity has
        /// no ActionAgentComponent.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public ActionAgentComponent ActionAgent
        {
            get
            {
                if (Equals(_ActionAgent, null))
                {
                    _ActionAgent = GetComponent<ActionAgentComponent>();
                }

                return _ActionAgent;
            }
        }

        private ActionAgentComponent _ActionAgent;
        
        /// <summary>
        /// Uses the same lazy lookup and caching as PropComponent.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public SkillAgentComponent SkillAgent
        {
            get
            {
                if (Equals(_SkillAgent, null))
                {
                    _SkillAgent = GetComponent<SkillAgentComponent>();
                }

                return _SkillAgent;
            }
        }

        private SkillAgentComponent _SkillAgent;
        
        
        public void Init(int faction)
        {
            Faction = faction;
        }

        /// <summary>
        /// Starts the entity at full HP and MP. The (int) cast truncates, so a MaxHp of 120.7 gives
        /// Hp 120. GetProp reads PropComponent.FinalProps, which is only built in
        /// PropComponent.Awake, so that Awake must already have run.
        /// </summary>
        public override void Awake()
        {
            Hp = (int) PropComponent.GetProp(PropType.MaxHp);
            Mp = (int) PropComponent.GetProp(PropType.MaxMp);
        }

        /// <summary>
        /// Registers with the GameComponent on the root entity; End performs the matching
        /// RemoveBattle, so the two must stay paired.
        /// </summary>
        public override void Start()
        {
            Container.RootEntity.GetComponent<GameComponent>().AddBattle(this);
        }

        public override void End(MySerializable userData)
        {
            Container.RootEntity.GetComponent<GameComponent>().RemoveBattle(this);
        }


        /// <summary>
        /// Raises OnHit on this entity as the attacker, with targetId naming the other side. A
        /// handler exception is logged and swallowed, and it also stops any handlers after it.
        /// </summary>
        public void FireHit(int damageId, int targetId, int hp, bool block, bool crit, Pos2d pos)
        {
            try
            {
                OnHit?.Invoke(damageId, targetId, hp, block, crit, pos);
            }
            catch (Exception e)
            {
                LogUtils.Exception($"OnHit exception characterId:{Entity.Id} classId:{Entity.ClassId} targetId:{targetId}", e);
            }
        }

        /// <summary>
        /// Raises OnDamage on this entity as the receiver of the hit, with sourceId naming the
        /// attacker.
        /// </summary>
        public void FireDamage(int damageId, int sourceId, int hp, bool block, bool crit, Pos2d pos)
        {
            try
            {
                OnDamage?.Invoke(damageId, sourceId, hp, block, crit, pos);
            }
            catch (Exception e)
            {
                LogUtils.Exception($"OnDamage exception characterId:{Entity.Id} classId:{Entity.ClassId} sourceId:{sourceId}", e);
            }
        }

        /// <summary>
        /// Raises OnKill on the killer's component, while FireDie raises OnDie on the victim's.
        /// Both pass the same dieId and name the other party.
        /// </summary>
        public void FireKill(int dieId, int targetId)
        {
            try
            {
                OnKill?.Invoke(dieId, targetId);
            }
            catch (Exception e)
            {
                LogUtils.Exception($"OnKill exception characterId:{Entity.Id} classId:{Entity.ClassId} targetId:{targetId}", e);
            }
        }

        public void FireDie(int dieId, int sourceId)
        {
            try
            {
                OnDie?.Invoke(dieId, sourceId);
            }
            catch (Exception e)
            {
                LogUtils.Exception($"OnDie exception characterId:{Entity.Id} classId:{Entity.ClassId} sourceId:{sourceId}", e);
            }
        }

        /// <summary>
        /// Raises OnStatusStart with the status, its source and its action type, logging any
        /// handler exception.
        /// </summary>
        public void FireStatusStart(int statusId, int sourceId, ActionType actionType)
        {
            try
            {
                OnStatusStart?.Invoke(statusId, sourceId, actionType);
            }
            catch (Exception e)
            {
                LogUtils.Exception($"OnStatusStart exception characterId:{Entity.Id} classId:{Entity.ClassId} statusId:{statusId} sourceId:{sourceId} actionType:{actionType}", e);
            }
        }

        public void FireInvokeStatus(int statusId, int targetId, ActionType actionType)
        {
            try
            {
                OnInvokeStatus?.Invoke(statusId, targetId, actionType);
            }
            catch (Exception e)
            {
                LogUtils.Exception($"OnStatusStart exception characterId:{Entity.Id} classId:{Entity.ClassId} statusId:{statusId} targetId:{targetId} actionType:{actionType}", e);
            }
        }

        /// <summary>
        /// Returns the same opcode that the ExplicitOpcode attribute declares for this type.
        /// </summary>
        public override ushort GetOpCode()
        {
            return (ushort) OpCode.BattleComponent;
        }
    }
}
