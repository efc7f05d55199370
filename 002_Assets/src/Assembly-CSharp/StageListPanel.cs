/*
 * A chapter map for main stages. It finds the stage to play next and the lowest chapter that still
 * has an uncleared stage. It then shows that chapter's title, the first-clear reward preview and
 * the chapter map object, and lets the player page between chapters and start the current stage.
 * Stage-clear events only set a dirty flag, and Update rebuilds once on the next frame. SwitchTo
 * stores the stage's chapter and opens the stage info popup for it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Common;
using System.Linq;

public class StageListPanel : PlayerUIBase
    , ISwitchableWindow
{
    public Text myTitle;
    public Button myPreBtn;
    public Button myNextBtn;
    public Transform myPlayer;
    public Transform myAwardSlot;
    public GameObject myAwardPrefab;
    public Button myBattleBtn;
    public List<GameObject> myChapterObjs;

    /// <summary>
    /// The lowest chapter holding an uncleared stage, or 60 if none does. The next button hides
    /// when this chapter is shown.
    /// </summary>
    int myCurrentMaxUnlockChapter;
    int myCurrentChapter;

    /// <summary>
    /// An uncleared stage whose prerequisite is met. Its first-clear rewards are previewed and the
    /// battle button starts it.
    /// </summary>
    int myCurrentStageId;

    /// <summary>
    /// Set by stage-count events and cleared in Update, so several events in one frame cause a
    /// single rebuild.
    /// </summary>
    bool myIsDirty;

    void Awake()
    {
        myPreBtn.onClick.AddListener(onPreBtnClick);
        myNextBtn.onClick.AddListener(onNextBtnClick);
        myBattleBtn.onClick.AddListener(onBattleBtnClick);
    }

    void Update()
    {
        if (myIsDirty)
        {
            RefreshChapter();
            Refresh();
            myIsDirty = false;
        }
    }

    void onBattleBtnClick()
    {
        DefaultPopupWindowManager.Instance.SetDefMainPanel(MainTabs.STAGE_PANEL);
        OperPlayerStartStage.DoOperation(myCurrentStageId, (ec) =>
        {
            if (ec != 0)
            {
                MessageDialog.Popup(ec);
                return;
            }
        });
    }

    void onPreBtnClick()
    {
        // Paging only changes the shown chapter. The previous button hides at chapter 1 and the
        // next button at the max unlocked chapter, which bounds the range.
        myCurrentChapter--;
        Refresh();
    }

    void onNextBtnClick()
    {
        myCurrentChapter++;
        Refresh();
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        // Subscribed when the player is set and removed in OnDestroy if a player still exists.
        MeManager.MainPlayer.OnStageCountUpdate += MainPlayer_OnStageCountUpdate;
        RefreshChapter();
        Refresh();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnStageCountUpdate -= MainPlayer_OnStageCountUpdate;
        }
    }

    void MainPlayer_OnStageCountUpdate(int stageId, int count)
    {
        myIsDirty = true;
    }

    void RefreshChapter()
    {
        // Starts at 60 and takes the minimum chapter over uncleared stages; for example, uncleared
        // stages in chapters 3 and 5 give 3. When several uncleared stages are playable, the last
        // one enumerated becomes myCurrentStageId.
        myCurrentMaxUnlockChapter = 60;
        foreach (var pair in StageMainManager.Instance.GetAllInfo())
        {
            if (MeManager.MainPlayer.GetStageCount(pair.Key) == 0)
            {
                if (pair.Value.Info.PreStage == 0 || MeManager.MainPlayer.GetStageCount(pair.Value.Info.PreStage) > 0)
                {
                    myCurrentStageId = pair.Key;
                }
                myCurrentMaxUnlockChapter = Math.Min(myCurrentMaxUnlockChapter, pair.Value.Chapter);
            }
        }
        myCurrentChapter = myCurrentMaxUnlockChapter;
    }

    public void Refresh()
    {
        // The title key is built from the chapter number, for example chapter 2 gives
        // ui_common_chapter_2.
        myTitle.text = LanguageManager.Instance.GetText(string.Format("ui_common_chapter_{0}", myCurrentChapter));
        myPreBtn.gameObject.SetActive(myCurrentChapter != 1);
        myNextBtn.gameObject.SetActive(myCurrentChapter != myCurrentMaxUnlockChapter);

        // Rewards come from the current stage, not the chapter on screen, and are de-duplicated by
        // item id.
        HashSet<int> awardSet = new HashSet<int>();
        foreach (int i in StageMainManager.Instance.GetInfo(myCurrentStageId).Info.FirstAwards)
        {
            var rule = RewardRuleManager.Instance.GetRewardRule(i);
            if (rule != null)
            {
                for (int j = 0; j < rule.IdList.Count; j++)
                {
                    awardSet.Add(rule.IdList[j]);
                }
            }
        }
        // Only active children are removed, and the new copies are activated so the next refresh
        // removes them too.
        UIUtils.DestroyActivedChildren(myAwardSlot);
        foreach(int i in awardSet)
        {
            GameObject obj = UIUtils.Instantiate(myAwardPrefab, myAwardSlot, false);
            obj.SetActive(true);
            obj.GetComponent<ItemIcon>().Init(i).SetBottomText("").SetClickSwitchToInfoDialog();
        }

        // myChapterObjs[i] holds chapter i + 1. Only the shown chapter's object stays active and
        // receives its stages, the current stage and the player marker.
        for (int i = 0; i < myChapterObjs.Count; i++)
        {
            myChapterObjs[i].SetActive(i + 1 == myCurrentChapter);
        }

        var chapterStages = StageMainManager.Instance.GetInfosByChapter(myCurrentChapter);
        myChapterObjs[myCurrentChapter - 1].GetComponent<StageListPanelChapter>().Init(chapterStages, myCurrentStageId, myPlayer);
    }

    public void SwitchTo(object data)
    {
        if (data == null)
        {
            return;
        }
        // The chapter is stored without calling Refresh, and the stage info popup opens directly.
        StagePanelSwitchData sData = data as StagePanelSwitchData;
        var partInfo = StageMainManager.Instance.GetInfo(sData.StageId);
        myCurrentChapter = partInfo.Chapter;
        WindowManager.Instance.Popup(WindowName.STAGE_INFO_PANEL).GetComponent<StageInfoPanel>().Init(partInfo);
    }
}
