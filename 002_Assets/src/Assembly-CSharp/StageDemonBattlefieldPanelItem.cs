/*
 * Shows one layer of the demon battlefield as a labelled entry with a finished or battle state and
 * its first-clear rewards. Init stores the stage part and sets the label. Refresh reads the main
 * player's clear counts to pick the state. The button starts the stage only if that stage is
 * cleared or its prerequisite is.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Common;

public class StageDemonBattlefieldPanelItem : PlayerUIBase
{
    public Text myText;
    public Button myBtn;
    public Transform myRewardSlot;
    public GameObject myBattleObj;
    public GameObject myFinishObj;

    StagePartInfoDemonBattlefield myPartInfo;

    void Awake()
    {
        myBtn.onClick.AddListener(onBtnClick);
    }

    void onBtnClick()
    {
        // The stage is locked when it is uncleared and its prerequisite (PreStage > 0) is also
        // uncleared, so the click does nothing.
        if (MeManager.MainPlayer.GetStageCount(myPartInfo.Id) == 0 && myPartInfo.Info.PreStage > 0
        && MeManager.MainPlayer.GetStageCount(myPartInfo.Info.PreStage) == 0)
        {
            return;
        }
        // The battlefield panel is queued to reopen on the main scene before the start request is
        // sent, and the request callback ignores the error code.
        DefaultPopupWindowManager.Instance.Enqueue(MySceneManager.Instance.myMainScene, WindowName.STAGE_DEMON_BATTLEFIELD_PANEL);
        OperPlayerStartStage.DoOperation(myPartInfo.Id, (ec) => { });
    }

    /// <summary>
    /// Must run before Refresh or a click, because both read myPartInfo.
    /// </summary>
    public void Init(StagePartInfoDemonBattlefield info)
    {
        myPartInfo = info;
        myText.text = myPartInfo.Layer.ToString();
    }

    public void Refresh()
    {
        if (MeManager.MainPlayer.GetStageCount(myPartInfo.Id) > 0)
        {
            myFinishObj.SetActive(true);
            myBattleObj.SetActive(false);
        }
        else
        {
            // PreStage 0 means there is no prerequisite. Both branches show the battle state and
            // rewards and differ only in whether the start button is visible.
            if (myPartInfo.Info.PreStage == 0 || MeManager.MainPlayer.GetStageCount(myPartInfo.Info.PreStage) > 0)
            {
                myFinishObj.SetActive(false);
                myBattleObj.SetActive(true);
                myBtn.gameObject.SetActive(true);
                UpdateReward();
            }
            else
            {
                myFinishObj.SetActive(false);
                myBattleObj.SetActive(true);
                myBtn.gameObject.SetActive(false);
                UpdateReward();
            }
        }
    }

    void UpdateReward()
    {
        var list = myPartInfo.Info.FirstAwards;
        // Old icons are removed first so that repeated refreshes do not stack them. Each rule's
        // IdList and CountList are read in parallel by index, and unknown rule ids are skipped.
        UIUtils.DestroyChildren(myRewardSlot);
        foreach (int i in list)
        {
            var rule = RewardRuleManager.Instance.GetRewardRule(i);
            if (rule != null)
            {
                for (int j = 0; j < rule.IdList.Count; j++)
                {
                    ItemIconManager.Instance.Instantiate(rule.IdList[j], myRewardSlot).SetBottomCount(rule.CountList[j]).SetClickSwitchToInfoDialog();
                }
            }
        }
    }
}
