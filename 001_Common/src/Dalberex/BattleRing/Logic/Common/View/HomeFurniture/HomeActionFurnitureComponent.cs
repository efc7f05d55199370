/*
 * Furniture config for home actions. Per behaviour, it holds the character start and end action
 * ids and a building action id. It also holds the offset, radius and angle where a character
 * operates the furniture, and an animation offset.
 */
using System.Collections.Generic;
using UnityEngine;
using GFrameCore;
using MessagePack;

namespace Common
{
    [System.Serializable]
    public class FurnitureBehaviourInfo
    {
        public int CharacterActionId;
        public int CharacterEndActionId;
        public int BuildingActionId;
    }

    [System.Serializable]
    public class HomeActionFurnitureComponentInfo : EcComponentInfo
    {
        public Dictionary<HomeBehaviour, FurnitureBehaviourInfo> BehaviourInfos;
        public Vector3 OperateOffset;
        public float OperateRadius;
        public float OperateAngle;
        public Vector3 AnimOffset;

        /// <summary>
        /// Returns null when the behaviour has no entry, so callers either check HasBehaviour first
        /// or test the result.
        /// </summary>
        public FurnitureBehaviourInfo GetBehaviourInfo(HomeBehaviour behaviour)
        {
            BehaviourInfos.TryGetValue(behaviour, out var value);
            return value;
        }

        public bool HasBehaviour(HomeBehaviour behaviour)
        {
            return BehaviourInfos.ContainsKey(behaviour);
        }
    }

    [ExplicitOpcode((ushort)Opcode.HomeActionFurnitureComponent)]
    [MessagePackObject]
    public class HomeActionFurnitureComponent : EcComponent<HomeActionFurnitureComponentInfo>
    {
        public override ushort GetOpCode()
        {
            return (ushort)Opcode.HomeActionFurnitureComponent;
        }
    }
}
