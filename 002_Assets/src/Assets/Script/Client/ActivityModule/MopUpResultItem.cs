/*
 * Fills one result row: a negative index shows the localized total label, otherwise a numbered
 * label, and then one award icon per list entry is created under mySlot.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MopUpResultItem : MonoBehaviour 
{
    public Text myIndexText;
    public Transform mySlot;

    public void Init(int index, List<AwardData> awardList)
    {
        if (index >= 0)
        {
            // Index is zero-based, so 0 shows as 1.
            myIndexText.text = string.Format(LanguageManager.Instance.GetText("MopUpResultItem.index"), index + 1);
        }
        else
        {
            myIndexText.text = LanguageManager.Instance.GetText("MopUpResultItem.total");
        }

        foreach (var data in awardList)
        {
            ItemIconManager.Instance.InstantiateAward(mySlot, data);
        }
    }
}
