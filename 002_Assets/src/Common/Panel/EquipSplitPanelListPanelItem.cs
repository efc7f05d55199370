/*
 * Row component that keeps the ItemData it was built from and hands it to its equipment icon.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Common;

public class EquipSplitPanelListPanelItem : MonoBehaviour
{
    public ItemIconEquip myIcon;


    public ItemData myItemData;

    protected CSLeaker __leaker;

    private void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public void Init(ItemData itemData)
    {
        myItemData = itemData;
            myIcon.Init(itemData);
    }
}
