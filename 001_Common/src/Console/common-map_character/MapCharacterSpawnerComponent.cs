/*
 * Configuration for spawning map characters: the character class id, its action list and a scale
 * that defaults to 1. The component carries the ServerOnly attribute and has no serialized state.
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
    public class MapCharacterSpawnerComponentInfo : EcComponentInfo
    {
        public int CharacterClassId;
        public List<int> CharacterActions;
        public float Scale = 1;
    }

    [ExplicitOpcode((ushort) Opcode.MapCharacterSpawnerComponent)]
    [MessagePackObject(false)]
    [ServerOnly]
    public class MapCharacterSpawnerComponent : EcComponent<MapCharacterSpawnerComponentInfo>
    {
     
        public override ushort GetOpCode()
        {
            return (ushort) Opcode.MapCharacterSpawnerComponent;
        }
    }
}
