using System;
using System.Collections.Generic;
using System.Reflection;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [Serializable]
    public class StageCompCfg
    {
        public StageComponentType CompType;
        public int CompIndex;
    }


    [Serializable]
    public class StageStateInfo
    {
        /*
         * Condition could be one of this:
         *   Target have rewards1
         *       IdComparator "equal" Rewards(1)
         *   Target have rewards1 + 1
         *       IdComparator "equal" Rewards(1,op=add,v=1)
         *   Target have rewards1 >=1 -n or >=2 -y 
         *       IdComparator "ge" Rewards(1)
         */
        public List<StageCompCfg> Conditions;
        public StageCompCfg Behaviour;
        public List<StageCompCfg> Results = new List<StageCompCfg>();

    }


    [Serializable]
    public class WorldStageComponentInfo : EcComponentInfo
    {
        public bool DestroyOnEnd;
        /// <summary>
        /// Defaults to true when the config omits the field.
        /// </summary>
        public bool AutoNextState = true;
        /// <summary>
        /// Activate state by player exploering the area.
        /// </summary>
        public bool ActiveByArea;  


        public List<StageStateInfo> StateInfos = new List<StageStateInfo>();


        public override void Init()
        {
        }
    }


    public class WorldStageComponent : EcComponent<WorldStageComponentInfo>
    {
        public new const ushort OpCode = 17638;


        public event Action<WorldStageComponent> OnStateUpdate;


        int _State;
        [Key(0)]
        public int State { get { return _State; } set {
                _State = value; 
                Dirty(); 
                try
                {
                    OnStateUpdate?.Invoke(this);
                }
                catch (Exception ex)
                {
                    LogUtils.Exception($"OnStateUpdate exception, classId:{Entity.ClassId} id:{Entity.Id}", ex);
                }
            } }


        int _Area;
        /// <summary>
        /// We need to have area as a stable id to controll buildings of different kinds behaviour. State is dynamic for same kind buildings, so it makes sense to use state as match condiction.
        /// Area is stable for buildings of same classId, but different ids. With the area, we can tell whether the stage is in an unlocked area, in order to update it's state accordingly.
        /// </summary>
        [Key(1)]
        public int Area { get { return _Area; } set { _Area = value; Dirty(); } }


        public bool IsActive()
        {
            // With ActiveByArea, the root entity must have an AreaAgentComponent whose area set
            // contains Area. Otherwise the stage is inactive regardless of State.
            if (Info.ActiveByArea && 
                !Container.RootEntity.GetComponent<AreaAgentComponent>().IsAreaUnlocked(Area))
            {
                return false;
            }

            // Apart from area gating, a stage is active exactly while State indexes a configured
            // StateInfos entry.
            return GetCurStateInfo() != null;
        }


        public bool CheckCondition(EcEntity entity)
        {
            var info = GetCurStateInfo();
            // With no current state, no condition can pass.
            if (info == null)
            {
                return false;
            }

            // Every condition must pass. An empty Conditions list passes.
            foreach (StageCompCfg cfg in info.Conditions)
            {
                StageConditionComponent check = GetComponentByName(cfg.CompType) as StageConditionComponent;
                if (!check.Check(entity, cfg.CompIndex))
                {
                    return false;
                }
            }

            return true;
        }


        public virtual (EcComponent, int) GetStateBehaviourComponent()
        {
            var info = GetCurStateInfo();
            // With no current state, returns (null, 0), so callers must check the component for
            // null.
            if (info == null)
            {
                return (null, 0);
            }
            return (GetComponentByName(info.Behaviour.CompType), info.Behaviour.CompIndex);
        }


        public StageStateInfo GetCurStateInfo()
        {
            // State outside the list means no current state. With 3 entries, State 3 or -1 returns
            // null.
            if (State < 0 || State >= Info.StateInfos.Count)
            {
                return null;
            }

            return Info.StateInfos[State];
        }


        protected EcComponent GetComponentByName(StageComponentType compType)
        {
            // None maps to no component, so no name lookup happens.
            if (compType == StageComponentType.None)
            {
                return null;
            }

            // The enum name selects the class by convention. ConLevel becomes
            // Common.StageConLevelComponent, so enum members and class names must stay in step.
            var componentTypeName = "Common.Stage" + compType.ToString() + "Component";
            // Only the executing assembly is searched, and reflection runs on every call.
            var compType2 = Assembly.GetExecutingAssembly().GetType(componentTypeName);
            if (compType2 == null)
            {
                LogUtils.Error("Component Type " + componentTypeName + " not exist");
                return null;
            }

            return GetComponent(compType2);
        }


        public override ushort GetOpCode()
        {
            return OpCode;
        }
    }
}
