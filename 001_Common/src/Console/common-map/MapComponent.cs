/*
 * Describes a map. EntitySpawnInfo is a per-entity spawn record with a class, an id, a pose and
 * default actions, and the map config holds the map type and the entry poses. MapComponent itself
 * only adds a lazy accessor for the spawner component on the same entity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;

namespace Common
{
    [Serializable]
    public class EntitySpawnInfo
    {
        public int ClassId;
        public int Id;
        public Vector3 Pos;
        public Quaternion Rot;
        public List<int> DefActions;
    }

    [Serializable]
    public class MapComponentInfo : EcComponentInfo
    {
        public MapType MapType;
        /// <summary>
        /// Entry positions and rotations are kept as two separate lists.
        /// </summary>
        public List<Vector3> EntryPosList;
        public List<Quaternion> EntryRotList;
    }

    [ExplicitOpcode((ushort) Opcode.MapComponent)]
    [MessagePackObject(false)]
    public class MapComponent : EcComponent<MapComponentInfo>
    {
        MapCharacterSpawnerComponent _CharacterSpawner;
        [IgnoreMember, JsonIgnore]
        public MapCharacterSpawnerComponent CharacterSpawner
        {
            get
            {
                // Cached once found. When the entity has no MapCharacterSpawnerComponent, the
                // getter returns null and looks it up again on the next read.
                if (_CharacterSpawner == null)
                {
                    _CharacterSpawner = GetComponent<MapCharacterSpawnerComponent>();
                }
                return _CharacterSpawner;
            }
        }

        public override ushort GetOpCode()
        {
            return (ushort) Opcode.MapComponent;
        }
    }
}
