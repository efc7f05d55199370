/*
 * Award list dialog. Init clears the slot's children and creates one award icon per entry through
 * ItemIconManager, keeping the list. The title changes only when a non-empty one is given, so a
 * null title keeps the previous text. Both Init paths end with the open button hidden and the
 * cannot-open object shown.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemAwardDialog : MonoBehaviour
{
    public Text myTitle;
    public Transform mySlot;
    public Button myOpenBtn;
    public GameObject myCannotOpenObj;

    List<AwardData> myAwardList;

    protected CSLeaker __leaker;

    void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public void Init(PlayerAwardMsg msg, string title = null)
    {
        Init(msg.DataList, title);
    }

    public void Init(List<AwardData> awardList, string title = null)
    {
        if (!string.IsNullOrEmpty(title)) myTitle.text = title;

        UIUtils.DestroyChildren(mySlot);
        myAwardList = awardList;
        foreach (var item in myAwardList)
        {
            ItemIconManager.Instance.InstantiateAward(mySlot, item);
        }

        if (myCannotOpenObj != null) myCannotOpenObj.SetActive(true);
        if (myOpenBtn != null) myOpenBtn.gameObject.SetActive(false);
    }
}
