/*
 * Shows one item's icon, optional rank background and the main player's owned count for the item
 * whose id is ClassId. The item info is looked up in Awake, so ClassId must already be set on the
 * component. The count is written when the component is enabled and then kept current by the
 * player's item-count event, which is filtered by id. Items with a positive AutoIncreaseSpd also
 * get a once-per-second re-read. OnDisable stops that polling and unsubscribes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class MePlayerItemUI : MonoBehaviour
{
    public int ClassId;
    public Image myRankBg;
    public Image myIcon;
    public Text myCountText;
    
    private ItemInfo myInfo;
    private void Awake()
    {
        myInfo = ItemManager.Instance.GetInfo(ClassId);
    }

    private void Start()
    {
        string icon = myInfo.Icon;
        myIcon.sprite = ResourceManager.Instance.LoadSprite(icon);

        if (myRankBg != null)
        {
            myRankBg.sprite = GlobalQualityImage.Instance.GetImage(myInfo.Rank);
        }
    }

    private void OnEnable()
    {
        if (myInfo.AutoIncreaseSpd > 0f)
        {
            // For auto-increasing items, the count is re-read every second as well as on the
            // update event.
            StartCoroutine(AutoRefreshCount());
        }
        myCountText.text = MeManager.MainPlayer.GetItemAmount(ClassId).ToString();
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    private IEnumerator AutoRefreshCount()
    {
        while (true)
        {
            if (MeManager.MainPlayer != null)
            {
                ItemData data = MeManager.MainPlayer.GetItemById(myInfo.ClassId);
                myCountText.text = data.Count.ToString();
            }
            yield return new WaitForSeconds(1f);
        }
    }

    private void OnDisable()
    {
        StopAllCoroutines();
        // The null check lets teardown proceed when no main player exists.
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        }
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        if (id != ClassId)
        {
            return;
        }
        myCountText.text = count.ToString();
    }
}
