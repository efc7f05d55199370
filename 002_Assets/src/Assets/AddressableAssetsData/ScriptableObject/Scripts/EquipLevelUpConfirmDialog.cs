/*
 * Popup that shows the given item in its equipment icon, with a CSLeaker attached in Awake.
 */
using UnityEngine;

public class EquipLevelUpConfirmDialog : MonoBehaviour
{
    public ItemIconEquip EquipIcon;
    protected CSLeaker __leaker;

    void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public void Init(Common.ItemData itemData)
    {
        EquipIcon.Init(itemData, true);
    }
}
