/*
 * Fills a bag cell by replacing whatever is in mySlot with a fresh icon from ItemIconManager, then
 * lends the icon this cell's animator controller so UIToggleAnimator animates it.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

public class PlayerBagPanelItem : MonoBehaviour
{
    public Transform mySlot;

    public void Init(ItemData itemData)
    {
        UIUtils.DestroyChildren(mySlot);
        ItemIcon itemIcon = ItemIconManager.Instance.Instantiate(itemData, mySlot, true);
        
        var itemIconType = itemIcon.GetType();
        // Exact type comparison: only icons that are precisely ItemIconSkill or ItemIconEquip skip
        // the bottom count.
        if (itemIconType != typeof(ItemIconSkill) && 
            itemIconType != typeof(ItemIconEquip))
        {
            itemIcon.SetBottomCount();
        }

        // 先添加Animator组件到ItemIcon, 再自动Bind
        itemIcon.gameObject.AddComponent<Animator>().runtimeAnimatorController = GetComponent<Animator>().runtimeAnimatorController;
        GetComponent<UIToggleAnimator>().Target = itemIcon.gameObject;
    }
}
