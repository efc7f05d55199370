/*
 * One row in the merge list, showing an item's name, type and lock mark, and playing an Animator
 * state for its status. UpdateStatus runs on Init and on each toggle change. Selected wins when
 * the toggle is on; Active needs a mergeable count above 0 and no lock; anything else is Inactive.
 */
using Common;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MergePanelMergeListItem : PlayerUIBase
{
    public Text myNameText;
    public Text myTypeText;
    public GameObject myLockObj;

    private ItemIcon ItemIcon;
    private int ItemId;

    private Animator Animator;

    void Awake()
    {
        Animator = GetComponent<Animator>();
        ItemIcon = GetComponent<ItemIcon>();
        // The toggle value is ignored because UpdateStatus reads isOn itself.
        GetComponent<Toggle>().onValueChanged.AddListener((value) => { UpdateStatus(); });
    }

    public void Init(int itemId)
    {
        ItemInfo info = ItemManager.Instance.GetInfo(itemId);
        ItemId = itemId;
        ItemIcon.Init(itemId);
        myNameText.text = Formula.GetItemName(itemId);
        myTypeText.text = Formula.GetItemTypeText(info.ItemType);

        UpdateStatus();
    }

    private void UpdateStatus()
    {
        bool isLock = FunctionLimitManager.Instance.IsLimit(MeManager.MainPlayer, FunctionType.ItemMerge, ItemId);
        myLockObj.SetActive(isLock);
        if (GetComponent<Toggle>().isOn)
        {
            Animator.Play("Selected");
        }
        else if (ItemMergeManager.Instance.CalcCanMergeAmout(MeManager.MainPlayer, ItemId) > 0 && !isLock)
        {
            Animator.Play("Active");
        }
        else
        {
            Animator.Play("Inactive");
        }
    }
}
