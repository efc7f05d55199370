/*
 * Tracks the furniture entities in its container and keeps a summed property table in step with
 * them. Awake collects furniture that has already started, computes the totals and replays
 * OnFurnitureAdd for each piece, then subscribes to the container's start and destroy events;
 * Destroy removes those subscriptions. Every add or remove recomputes PropDict before the matching
 * event fires, so handlers see totals that already include or exclude that piece. Owner ids are
 * the only MessagePack-serialized state.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Newtonsoft.Json;
using GFrameCore;

namespace Common
{
    public class HomeComponent : EcComponent<HomeComponentInfo>
    {
        public event Action<HomeFurnitureComponent> OnFurnitureAdd; 
        public event Action<HomeFurnitureComponent> OnFurnitureRemove;

        List<long> _OwnerPlayerIds = new List<long>();
        /// <summary>
        /// Key 0 is this member's MessagePack index. The setter reports a replaced list through
        /// Dirty, but edits made directly on the list do not.
        /// </summary>
        [Key(0)]
        public List<long> OwnerPlayerIds
        {
            get { return _OwnerPlayerIds; }
            set { _OwnerPlayerIds = value; Dirty(); }
        }

        /// <summary>
        /// Recomputed from FurnitureList and left out of both MessagePack and JSON output.
        /// </summary>
        [IgnoreMember, JsonIgnore]
        public Dictionary<HomePropType, int> PropDict = new Dictionary<HomePropType, int>();
        [IgnoreMember, JsonIgnore]
        public List<HomeFurnitureComponent> FurnitureList = new List<HomeFurnitureComponent>();

        public override void Awake()
        {
            // Entities that have not started are skipped here and are picked up later through
            // OnEntityStart.
            foreach (var kv in Container.EntityDict)
            {
                var furniture = kv.Value.GetComponent<HomeFurnitureComponent>();
                if (furniture != null && furniture.Entity.Started)
                {
                    FurnitureList.Add(furniture);
                }
            }
            CalcProps();
            // Only handlers subscribed before Awake receive this replay of the existing furniture.
            if (OnFurnitureAdd != null)
            {
                foreach (var furniture in FurnitureList)
                {
                    OnFurnitureAdd(furniture);
                }
            }
            Container.OnEntityStart += Container_OnEntityStart;
            Container.OnEntityDestroy += Container_OnEntityDestroy;
        }

        public override void Destroy()
        {
            Container.OnEntityStart -= Container_OnEntityStart;
            Container.OnEntityDestroy -= Container_OnEntityDestroy;
        }

        /// <summary>
        /// Entities without a HomeFurnitureComponent are ignored; otherwise removal and the
        /// recompute both happen before OnFurnitureRemove fires.
        /// </summary>
        void Container_OnEntityDestroy(EcEntity entity)
        {
            var furniture = entity.GetComponent<HomeFurnitureComponent>();
            if (furniture == null) return;
            FurnitureList.Remove(furniture);
            CalcProps();
            if (OnFurnitureRemove != null)
            {
                OnFurnitureRemove(furniture);
            }
        }

        void Container_OnEntityStart(EcEntity entity, bool newEntity)
        {
            var furniture = entity.GetComponent<HomeFurnitureComponent>();
            if (furniture == null) return;
            FurnitureList.Add(furniture);
            CalcProps();
            if (OnFurnitureAdd != null)
            {
                OnFurnitureAdd(furniture);
            }
        }

        /// <summary>
        /// A linear scan that returns a new list on each call, empty when no piece has the given
        /// type.
        /// </summary>
        public List<HomeFurnitureComponent> FindFurniture(HomeFurnitureType type)
        {
            List<HomeFurnitureComponent> findList = new List<HomeFurnitureComponent>();
            foreach (var furniture in FurnitureList)
            {
                if (furniture.Info.FurnitureType == type)
                {
                    findList.Add(furniture);
                }
            }
            return findList;
        }

        public void CalcProps()
        {
            // Rebuilds from scratch: PropDict is replaced in turn by whatever HomeFormula.AddProps
            // returns for each piece, so with no furniture it stays empty.
            PropDict.Clear();
            foreach (var furniture in FurnitureList)
            {
                PropDict = HomeFormula.AddProps(PropDict, furniture.Info.Props);
            }
        }

        /// <summary>
        /// There is no duplicate check, so adding the same id twice stores it twice.
        /// </summary>
        public void AddOwner(long playerId)
        {
            OwnerPlayerIds.Add(playerId);
            Dirty();
        }

        /// <summary>
        /// Removes only the first matching id, and calls Dirty even when the id was absent.
        /// </summary>
        public void RemoveOwner(long playerId)
        {
            OwnerPlayerIds.Remove(playerId);
            Dirty();
        }

        public override ushort GetOpCode()
        {
            return (ushort) Opcode.HomeComponent;
        }
    }
}
