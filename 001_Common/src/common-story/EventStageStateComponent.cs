/*
 * An event component that pairs configured stage states, each a level-object id with a state
 * value, with a serialized list of the stage ids that have fired. The base class's Fired flag sits
 * at key 0, so this list uses key 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MessagePack;
using GFrameCore;

namespace Common
{
    [Serializable]
    public class StageStateCfg
    {
        public int LoEntityId;
        public int State;
    }


    [Serializable]
    public class LoEventStageStateComponentInfo : EcComponentInfo
    {
        public List<StageStateCfg> StateCfgs = new List<StageStateCfg>();
    }

    [ExplicitOpcode((ushort) Opcode.LoEventStageStateComponent)]
    [MessagePackObject(false)]
    public class LoEventStageStateComponent : LoEventComponent<LoEventStageStateComponentInfo>
    {
        List<int> _FiredStages = new List<int>();
        [Key(1)]
        public List<int> FiredStages
        {
            get { return _FiredStages; }
            set { _FiredStages = value; Dirty(); }
        }

        /// <summary>
        /// Duplicates are kept, so firing the same id twice stores it twice; Dirty is called every
        /// time.
        /// </summary>
        public void AddFiredStage(int id)
        {
            _FiredStages.Add(id);
            Dirty();
        }

        public void RemoveFiredStage(int id)
        {
            // Removes only the first occurrence, and skips Dirty when the id was not present.
            if (!_FiredStages.Remove(id)) return;
            Dirty();
        }

        public override ushort GetOpCode()
        {
            return (ushort) Opcode.LoEventStageStateComponent;
        }
    }
}
