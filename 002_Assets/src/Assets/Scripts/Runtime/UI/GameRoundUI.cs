/*
 * Turn-order bar with one icon per round entry, laid out in the icon slot from the rect's bottom
 * edge toward its top by each entry's NextTime. Start creates icons for the existing entries,
 * takes the longest round interval as the scale of the bar, then follows the round driver's insert
 * and remove events. InsertIcon places new entries by NextTime, and every change ends with
 * UpdateAllIconPos.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class GameRoundUI : MonoBehaviour
{
    public List<GameRoundCharacterIcon> myIconList = new List<GameRoundCharacterIcon>();
    public GameObject myIconPrefab;
    public RectTransform myIconSlot;
    [Tooltip("两个图标的最小距离占总距离的比例")]
    public float myMinDist = 0.05f;

    public float myFirstScale = 1.5f;
    private Vector3 myStartPos;
    private Vector3 myEndPos;

    /// <summary>
    /// Longest round interval seen in Start. It is not updated by later inserts or removals, and it
    /// serves as the minimum length of the bar.
    /// </summary>
    private float myTotalTime;

    void Start()
    {
        myStartPos = new Vector3(0, myIconSlot.rect.yMin, 0);
        myEndPos = new Vector3(0, myIconSlot.rect.yMax, 0);
        foreach (var data in MeManager.MainGame.RoundDriver.DataList)
        {
            var icon = InstanceIcon(data);
            // Each new icon goes to the front of the hierarchy, so the first entry ends up as the
            // last sibling and draws on top, the same mapping InsertIcon uses.
            icon.transform.SetAsFirstSibling();
            myIconList.Add(icon);
            float interval = icon.myData.RoundComponent.CalcRoundInterval();
            if (interval > myTotalTime)
            {
                myTotalTime = interval;
            }
        }
        UpdateAllIconPos();
        MeManager.MainGame.RoundDriver.OnDataInsert += RoundDriver_OnDataInsert;
        MeManager.MainGame.RoundDriver.OnDataRemove += RoundDriver_OnDataRemove;
    }

    private void OnDestroy()
    {
        if (MeManager.MainGame != null)
        {
            MeManager.MainGame.RoundDriver.OnDataInsert -= RoundDriver_OnDataInsert;
            MeManager.MainGame.RoundDriver.OnDataRemove -= RoundDriver_OnDataRemove;
        }
    }

    private void RoundDriver_OnDataRemove(int entityId)
    {
        // Only the first icon with the matching entity id is removed.
        for (int i = 0; i < myIconList.Count; i++)
        {
            var icon = myIconList[i];
            if (icon.myData.EntityId == entityId)
            {
                Destroy(icon.gameObject);
                myIconList.RemoveAt(i);
                break;
            }
        }
        UpdateAllIconPos();
    }

    private GameRoundCharacterIcon InstanceIcon(RoundRuntimeData data)
    {
        var go = Instantiate(myIconPrefab, myIconSlot);
        go.SetActive(true);
        var icon = go.GetComponent<GameRoundCharacterIcon>();
        icon.Init(data);
        return icon;
    }

    private void RoundDriver_OnDataInsert(RoundRuntimeData data)
    {
        GameRoundCharacterIcon icon = InstanceIcon(data);
        InsertIcon(icon, data.NextTime);
    }

    // 按插入顺序，靠前的应该更靠后显示
    private void InsertIcon(GameRoundCharacterIcon icon, float time)
    {
        // Inserts before the first icon with a strictly later NextTime, so ties go after existing
        // icons. Example: times 1, 3, 5 and a new 3 give index 2. With 4 icons the sibling index
        // is 4 - 2 - 1 = 1, keeping list order reversed in the hierarchy.
        int srcIndex = -1;
        for (int i = 0; i < myIconList.Count; i++)
        {
            if (myIconList[i].myData.NextTime > icon.myData.NextTime)
            {
                srcIndex = i;
                myIconList.Insert(i, icon);
                break;
            }
        }
        if (srcIndex == -1)
        {
            srcIndex = myIconList.Count;
            myIconList.Add(icon);
        }
        icon.transform.SetSiblingIndex(myIconList.Count - srcIndex - 1);
        UpdateAllIconPos();
    }

    private void UpdateAllIconPos()
    {
        if (myIconList.Count == 0)
        {
            return;
        }
        float curTime = myIconList[0].myData.NextTime;
        // Gaps shorter than myMinDist of myTotalTime are widened. Example: myTotalTime 10,
        // myMinDist 0.05 and NextTimes 2, 2.2, 5 turn gaps 0.2 and 2.8 into 0.5 and 2.8, giving
        // positions 0, 0.5 and 3.3.
        float minDist = myTotalTime * myMinDist;
        var posList = new List<float>();
        posList.Add(0);
        float lastDist = 0;
        for (int i = 1; i < myIconList.Count; i++)
        {
            var curIcon = myIconList[i];
            var prevIcon = myIconList[i - 1];
            float dist = curIcon.myData.NextTime - prevIcon.myData.NextTime;
            if (dist < minDist)
            {
                dist = minDist;
            }
            lastDist += dist;
            posList.Add(lastDist);
        }
        // The bar length is at least myTotalTime, so in the example the icons sit at 0, 0.05 and
        // 0.33 of the way from myStartPos to myEndPos. A longer chain is squeezed to fit.
        float totalDist = Mathf.Max( posList[posList.Count - 1] , myTotalTime);
        for (int i = 0; i < myIconList.Count; i++)
        {
            var icon = myIconList[i];
            icon.transform.localPosition = Vector3.Lerp(myStartPos, myEndPos, posList[i] / totalDist);
            // The soonest icon is enlarged by myFirstScale.
            if (i == 0)
            {
                icon.transform.localScale = Vector3.one * myFirstScale;
            }
            else
            {
                icon.transform.localScale = Vector3.one;
            }
        }
    }
}
