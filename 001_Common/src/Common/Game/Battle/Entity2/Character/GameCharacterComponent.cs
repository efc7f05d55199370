/*
 * Character configuration with a single flag saying whether the entity is destroyed on death.
 */
using System;

using UnityEngine;
namespace Common
{
    [System.Serializable]
    public class GameCharacterComponentInfo : EcComponentInfo
    {
        public bool DestroyOnDie;
    }
}
