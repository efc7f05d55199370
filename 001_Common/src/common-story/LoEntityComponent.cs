/*
 * A level-object component whose config gives a class id and a SpawnOnRun flag, and whose
 * serialized state at key 0 is a list of spawn ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MessagePack;
using GFrameCore;

namespace Common
{
    [Serializable]
    public class LoEntityComponentInfo : EcComponentInfo
    {
        public int ClassId;
        public bool SpawnOnRun;
    }

    [ExplicitOpcode((ushort) Opcode.LoEntityComponent)]
    [MessagePackObject(false)]
    public class LoEntityComponent : EcComponent<LoEntityComponentInfo>
    {
        List<int> _SpawnIds = new List<int>();
        [Key(0)]
        public List<int> SpawnIds
        {
            get { return _SpawnIds; }
            set { _SpawnIds = value; Dirty(); }
        }

        /// <summary>
        /// There is no duplicate check, and Dirty is called every time.
        /// </summary>
        public void AddSpawnId(int id)
        {
            _SpawnIds.Add(id);
            Dirty();
        }

        public void RemoveSpawnId(int id)
        {
            // Removes only the first match, and calls Dirty even when the id was absent.
            _SpawnIds.Remove(id);
            Dirty();
        }

        public override ushort GetOpCode()
        {
            return (ushort) Opcode.LoEntityComponent;
        }
    }
}
