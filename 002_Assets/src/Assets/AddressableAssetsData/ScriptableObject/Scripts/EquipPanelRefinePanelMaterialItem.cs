/*
 * Shows one refine-material icon in its slot, and each Init replaces any icon added earlier.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class EquipPanelRefinePanelMaterialItem : MonoBehaviour
{
    public Transform myIconSlot;
    protected CSLeaker __leaker;

    void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public void Init(ItemData itemData)
    {
        UIUtils.DestroyChildren(myIconSlot);
        ItemIconManager.Instance.Instantiate(itemData ,myIconSlot, true);
    }

    public void Init(int itemId)
    {
        UIUtils.DestroyChildren(myIconSlot);
        ItemIcon itemIcon = ItemIconManager.Instance.Instantiate(itemId ,myIconSlot, true);
        // The item-id form is the placeholder used when no spare copy exists: it shows a red 0
        // count and opens an info popup on click.
        itemIcon.SetBottomText(GlobalColors.WrapColor("0", GlobalColors.Instance.Red));
        itemIcon.SetClickPopupInfoDialog();
    }
}
