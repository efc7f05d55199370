/*
 * Keeps the entity's worn equipment as a slot-to-item dictionary serialized under key 0. Equip and
 * TakeOff change the dictionary, raise OnEquipUpdated, then call Dirty.
 */
using System;
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using UnityEngine;

namespace Common
{
    [MessagePackObject]
    [ExplicitOpcode((ushort) OpCode.EquipAgentComponent)]
    public class EquipAgentComponent : EcComponent
    {
        [Key(0)]
        public Dictionary<EquipPos, ItemData> Equips
        {
            get { return _Equips; }
            set
            {
                _Equips = value;
                Dirty();
            }
        }

        private Dictionary<EquipPos, ItemData> _Equips;

        public event Action OnEquipUpdated;

        /// <summary>
        /// Copies the entries into a new dictionary, so later adds and removes on the caller's
        /// dictionary do not affect this one. Passing null throws from the Dictionary constructor.
        /// </summary>
        public void Init(Dictionary<EquipPos, ItemData> equips)
        {
            Equips = new Dictionary<EquipPos, ItemData>(equips);
        }

        /// <summary>
        /// Returns null for an empty slot instead of throwing.
        /// </summary>
        public ItemData GetEquipItem(EquipPos pos)
        {
            Equips.TryGetValue(pos, out var equipData);
            return equipData;
        }
        
        /// <summary>
        /// Overwrites any item already in the slot. Subscribers run before Dirty and already see
        /// the new item.
        /// </summary>
        public void Equip(EquipPos pos, ItemData itemData)
        {
            Equips[pos] = itemData;
            OnEquipUpdated?.Invoke();

            Dirty();
        }

        /// <summary>
        /// Removing an empty slot is harmless, yet it still raises OnEquipUpdated and calls Dirty.
        /// </summary>
        public void TakeOff(EquipPos pos)
        {
            Equips.Remove(pos);
            OnEquipUpdated?.Invoke();

            Dirty();
        }

        public override ushort GetOpCode()
        {
            return (ushort) OpCode.EquipAgentComponent;
        }
    }
}
