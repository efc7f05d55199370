/*
 * Marks an entity as a piece of home furniture: the config gives its type, size, placement and
 * property values, and the only serialized state is the owning player id. Awake looks up the
 * HomeComponent on the container's root entity.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;

namespace Common
{
    [Serializable]
    public class HomeFurnitureComponentInfo : EcComponentInfo
    {
        public HomeFurnitureType FurnitureType;
        public Vector2 Size;
        public FurniturePlaceType PlaceType;
        /// <summary>
        /// The per-piece values that HomeComponent.CalcProps adds into its PropDict.
        /// </summary>
        public Dictionary<HomePropType, int> Props;
    }

    [ExplicitOpcode((ushort) Opcode.HomeFurnitureComponent)]
    [MessagePackObject(false)]
    public class HomeFurnitureComponent : EcComponent<HomeFurnitureComponentInfo>
    {
        long _OwnerPlayerId;
        [Key(0)]
        public long OwnerPlayerId
        {
            get { return _OwnerPlayerId; }
            set { _OwnerPlayerId = value; Dirty(); }
        }

        HomeComponent Home;
        public override void Awake()
        {
            Home = Container.RootEntity.GetComponent<HomeComponent>();
        }

        /// <summary>
        /// Assigns through the property so that the change is reported through Dirty.
        /// </summary>
        public void Init(long ownerPlayerId)
        {
            OwnerPlayerId = ownerPlayerId;
        }

        public override ushort GetOpCode()
        {
            return (ushort) Opcode.HomeFurnitureComponent;
        }
    }
}
