/*
 * Stores an entity's inventory as items keyed by their ItemIndex, serialized under key 0, and
 * calls Dirty after every add, remove or update.
 */
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using UnityEngine;

namespace Common
{
    [MessagePackObject]
    public class ItemAgentComponent : EcComponent
    {
        [Key(0)] public Dictionary<int, ItemData> Items { get; set; }

        /// <summary>
        /// Copies the given entries into a new dictionary.
        /// </summary>
        public void Init(Dictionary<int, ItemData> items)
        {
            Items = new Dictionary<int, ItemData>(items);
        }

        /// <summary>
        /// Returns null when the index holds no item.
        /// </summary>
        public ItemData GetItem(int index)
        {
            Items.TryGetValue(index, out var ItemData);
            return ItemData;
        }

        /// <summary>
        /// Scans every item comparing Id and returns the first match in dictionary enumeration
        /// order, or null if none matches.
        /// </summary>
        public ItemData FindItem(int itemId)
        {
            foreach (var kv in Items)
            {
                if (kv.Value.Id == itemId)
                {
                    return kv.Value;
                }
            }

            return null;
        }


        /// <summary>
        /// Dictionary.Add throws if the ItemIndex is already in use; UpdateItem inserts or
        /// overwrites instead.
        /// </summary>
        public void AddItem(ItemData item)
        {
            Items.Add(item.ItemIndex, item);
            Dirty();
        }

        public void RemoveItem(int itemIndex)
        {
            Items.Remove(itemIndex);
            Dirty();
        }

        public void UpdateItem(ItemData item)
        {
            Items[item.ItemIndex] = item;
            Dirty();
        }

        public override ushort GetOpCode()
        {
            return (ushort) OpCode.ItemAgentComponent;
        }
    }
}
