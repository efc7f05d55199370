/*
 * Lays out one chapter on the map. Each key-point stage, in order, initialises the next
 * myKeyPoints marker. The player marker is placed between the last key point whose prerequisite is
 * met and the following one, in proportion to how far the current stage sits within that stretch.
 * The marker hides once the chapter's final stage is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Common;

public class StageListPanelChapter : MonoBehaviour
{
    public List<GameObject> myKeyPoints;
    Vector3 myKeyPointOffset = new Vector3(0, 40, 0);

    protected CSLeaker __leaker;

    void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public void Init(List<StagePartInfoMain> stages, int currentStageId, Transform playerObj)
    {
        int keyPointIndex = 0;
        // Counts stages since the most recent key point, which itself counts as 0. currentIndex
        // takes this count at the current stage.
        int inKeyPointIndex = 0;
        int currentIndex = 0;
        // A 1-based count of the last key point whose prerequisite is met. The marker starts at
        // myKeyPoints[canUnlockIndex - 1].
        int canUnlockIndex = 0;
        int i;
        for (i = 0; i < stages.Count; i++)
        {
            inKeyPointIndex++;
            if (stages[i].KeyPoint)
            {
                myKeyPoints[keyPointIndex++].GetComponent<StageListPanelItem>().Init(stages[i]);
                inKeyPointIndex = 0;
                if (stages[i].Info.PreStage == 0 || MeManager.MainPlayer.GetStageCount(stages[i].Info.PreStage) > 0)
                {
                    canUnlockIndex = keyPointIndex;
                }
            }
            if(stages[i].Id == currentStageId){
                currentIndex = inKeyPointIndex;
            }
        }
        if (MeManager.MainPlayer.GetStageCount(stages[stages.Count - 1].Id) > 0)
        {
            playerObj.gameObject.SetActive(false);
        }
        else
        {
            playerObj.gameObject.SetActive(true);
            keyPointIndex = 0;

            int inKeyPointMaxIndex = 0;
            // Counts the stages from that key point up to the next one, which is the number of
            // steps across the segment.
            for (i = 0; i < stages.Count; i++)
            {
                if (stages[i].KeyPoint)
                {
                    keyPointIndex++;
                }
                if(canUnlockIndex == keyPointIndex)
                {
                    inKeyPointMaxIndex++;
                }
            }

            var startTrans = myKeyPoints[canUnlockIndex - 1].transform;
            var endTrans = myKeyPoints[Math.Min(canUnlockIndex, myKeyPoints.Count - 1)].transform;
            // For example, currentIndex 2 of 4 steps puts the marker halfway between the two key
            // points. The end index is clamped to the last marker.
            playerObj.position = startTrans.position + (endTrans.position - startTrans.position) * currentIndex / inKeyPointMaxIndex;
            // When the current stage is the key point itself, the marker is raised 40 units in
            // local space.
            if (currentIndex == 0)
            {
                playerObj.localPosition += myKeyPointOffset;
            }
        }
    }
}
