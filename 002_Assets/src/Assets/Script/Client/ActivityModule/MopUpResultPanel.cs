/*
 * Plays back a list of award messages as rows that appear one at a time. Init sets up or hides the
 * target icon, hides the completion objects, destroys rows from an earlier playback and then
 * starts the PlayResult coroutine. That coroutine waits myStartDelay and adds one numbered row per
 * message, then a total row of merged awards. Each row is followed by a scroll reposition and a
 * wait of myInterval, and the completion objects are shown at the end.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class MopUpResultPanel : MonoBehaviour
{
    public float myStartDelay = 1;
    public float myInterval = 0.6f;
    public GameObject[] myCompleteObjs;
    public GameObject myResultPrefab;
    public RectTransform myResultSlot;
    public GameObject myTargetObj;
    public ItemIcon myTargetIcon;

    private List<MopUpResultItem> myItemList = new List<MopUpResultItem>();

    /// <summary>
    /// A targetId of 0 or below hides the target; otherwise the player's item for that id is shown
    /// with targetCount as its required count.
    /// </summary>
    public void Init(List<PlayerAwardMsg> awardList, int targetId = 0, int targetCount = 0)
    {
        if (targetId > 0)
        {
            myTargetObj.gameObject.SetActive(true);
            var itemData = MeManager.MainPlayer.GetItemById(targetId);
            myTargetIcon.Init(itemData).SetBottomRequireCount(targetCount);
        }
        else
        {
            myTargetObj.gameObject.SetActive(false);
        }
        foreach (var item in myCompleteObjs)
        {
            item.SetActive(false);
        }
        foreach (var item in myItemList)
        {
            Destroy(item.gameObject);
        }
        myItemList.Clear();
        StartCoroutine(PlayResult(awardList));
    }

    IEnumerator PlayResult(List<PlayerAwardMsg> msgList)
    {
        yield return new WaitForSeconds(myStartDelay);
        for (var i = 0; i < msgList.Count; i++)
        {
            var msg = msgList[i];
            var obj = UIUtils.Instantiate(myResultPrefab, myResultSlot);
            obj.SetActive(true);
            var item = obj.GetComponent<MopUpResultItem>();
            item.Init(i, msg.DataList);
            myItemList.Add(item);
            UpdateResultSlotPos();
            yield return new WaitForSeconds(myInterval);
        }

        var awardList = MergeAward(msgList);

        {
            var obj = UIUtils.Instantiate(myResultPrefab, myResultSlot);
            obj.SetActive(true);
            var item = obj.GetComponent<MopUpResultItem>();
            // -1 selects the total label instead of a numbered one.
            item.Init(-1, awardList);
            myItemList.Add(item);
            UpdateResultSlotPos();
            yield return new WaitForSeconds(myInterval);
        }

        foreach (var item in myCompleteObjs)
        {
            item.SetActive(true);
        }

    }

    private void UpdateResultSlotPos()
    {
        StartCoroutine(DelayUpdateResultSlotPos());
    }

    private IEnumerator DelayUpdateResultSlotPos()
    {
        // Waits one frame, so the rect heights read below are taken after the frame in which the
        // row was added.
        yield return 0;
        var viewHeight = (myResultSlot.parent as RectTransform).rect.height;
        var contentHeight = myResultSlot.rect.height;

        // E.g. with a view of 400, content of 300 gives y 200, and content of 1000 gives y 800.
        if (contentHeight < viewHeight)
        {
            myResultSlot.anchoredPosition = new Vector2(0, viewHeight / 2);
        }
        else
        {
            myResultSlot.anchoredPosition = new Vector2(0, contentHeight - viewHeight / 2);
        }
    }

    /// <summary>
    /// Combines entries that share both Id and AgiotageId by adding their Amount and Agiotage into
    /// the first one seen, and keeps first-seen order. E.g. (Id 5, AgiotageId 0, Amount 2) and (5,
    /// 0, 3) become one entry of 5, while (5, 1, 4) stays separate.
    /// </summary>
    List<AwardData> MergeAward(List<PlayerAwardMsg> msgList)
    {
        var list = new List<AwardData>();
        foreach (var msg in msgList)
        {
            foreach (var msgData in msg.DataList)
            {
                var find = Found(list, msgData.Id, msgData.AgiotageId);
                if (find != null)
                {
                    find.Amount += msgData.Amount;
                    find.Agiotage += msgData.Agiotage;
                }
                else
                {
                    list.Add(msgData);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Linear search that returns the first entry matching both ids, or null.
    /// </summary>
    AwardData Found(List<AwardData> list, int id, int agioId)
    {
        foreach (var item in list)
        {
            if (item.Id == id && item.AgiotageId == agioId)
            {
                return item;
            }
        }
        return null;
    }
}
