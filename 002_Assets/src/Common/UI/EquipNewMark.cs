/*
 * New-item marker for ItemNewMarkManager, registered from Start until OnDestroy. In each update
 * the manager calls BeforeNewCollectionUpdate to clear the flag, OnNewCollectionUpdate for each
 * item, and AfterNewCollectionUpdate to show or hide myNewObj. SetTypes replaces the watched item
 * types and asks the manager for an update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

namespace Common
{
    public class EquipNewMark : MonoBehaviour, IItemNewMark
    {
        public List<ItemType> myTypes = new List<ItemType>();
        public GameObject myNewObj;
        bool showNew;
        protected CSLeaker __leaker;

        void Awake()
        {
            __leaker = CSLeaker.Create(this);
        }

        void Start()
        {
            ItemNewMarkManager.Instance.Register(this);
        }

        private void OnDestroy()
        {
            if (ItemNewMarkManager.Instance != null)
            {
                ItemNewMarkManager.Instance.UnRegister(this);
            }
        }

        public void SetTypes(List<ItemType> types)
        {
            myTypes = types;
            ItemNewMarkManager.Instance.TriggerUpdateAddition(this);
        }

        public void BeforeNewCollectionUpdate()
        {
            showNew = false;
        }

        public void OnNewCollectionUpdate(int index, ItemInfo info)
        {
            // Once one item qualifies, the rest of the update is skipped.
            if (showNew)
            {
                return;
            }
            if (myTypes.Contains(info.ItemType))
            {
                EquipTypeInfo typeInfo = EquipManager.Instance.GetTypeInfo(info.ItemType);
                if (typeInfo == null) // 功法等没有装备栏位的物品：有新的就显示
                {
                    showNew = true;
                    return;
                }
                // An item of an equippable type counts when its slot is empty or the equipped
                // item's rank is not higher; equal ranks count too.
                if (MeManager.MainPlayer.Equips.TryGetValue(typeInfo.EquipPos, out var equipId))
                {
                    var orgEquip = MeManager.MainPlayer.GetItem(equipId);
                    if (orgEquip.Info.Rank <= info.Rank)
                    {
                        showNew = true;
                    }
                }
                else
                {
                    showNew = true;
                }
            }
        }

        public void AfterNewCollectionUpdate()
        {
            myNewObj.SetActive(showNew);
        }
    }
}
