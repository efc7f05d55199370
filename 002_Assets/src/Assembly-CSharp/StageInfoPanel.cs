/*
 * A popup detail panel for one main stage showing name, icon, description, cost, a preview of
 * possible rewards, and either a battle button or a mop-up section with a repeat counter. Init
 * fills everything and picks the first-clear or repeat cost and award list from the player's clear
 * count. The counter buttons and item-count events re-render the cost through UpdateFtCountText.
 * Mop-up checks every repeat cost against the counter, then sends the request. On success it opens
 * the result panel and also a level-up dialog if the player's level changed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class StageInfoPanel : MonoBehaviour
{
    public Text myNameText;
    public Image myIcon;
    public Text myDescText;
    public Button myBattleBtn;
    public MultiLanguageText myCostText;
    public Button myMopUpBtn;
    public Button myMuAddBtn;
    public Button myMuMinusBtn;
    public Text myMuCountText;
    public Transform myAwardSlot;
    public GameObject myBattleObj;
    public GameObject myMopUpObj;

    StagePartInfoMain myInfo;
    /// <summary>
    /// True while the stage has never been cleared. Set in Init, it switches between the battle and
    /// mop-up objects and picks which cost dictionary is shown.
    /// </summary>
    bool myIsFirst;
    /// <summary>
    /// Only one entry of the chosen cost dictionary is kept for display.
    /// </summary>
    int myCostId;
    int myCostCount;

    List<ItemIcon> myAwardList = new List<ItemIcon>();

    /// <summary>
    /// The number of mop-up repeats. Init resets it to 1 and the minus button keeps it at least 1.
    /// </summary>
    int myFastforwandCount = 1;
    /// <summary>
    /// A target item and count from the caller (0 by default), passed unchanged to the mop-up
    /// result panel.
    /// </summary>
    int myTargetId;
    int myTargetCount;

    protected CSLeaker __leaker;

    void Awake()
    {
        // The battle button may be unassigned, so it is wired only when present.
        if (myBattleBtn != null)
        {
            myBattleBtn.onClick.AddListener(HandleBattleBtnClicked);
        }
        myMopUpBtn.onClick.AddListener(HandleMopUpClicked);
        myMuAddBtn.onClick.AddListener(HandleAddClicked);
        myMuMinusBtn.onClick.AddListener(HandleMinusClicked);
        __leaker = CSLeaker.Create(this);
    }

    void OnEnable()
    {
        // The handler is subscribed only while enabled, so the cost colour tracks item changes
        // while the panel is visible.
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    void OnDisable()
    {
        MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
    }

    public void Init(StagePartInfoMain partInfo, int tagetId = 0, int targetCount = 0)
    {
        myTargetId = tagetId;
        myTargetCount = targetCount;

        myFastforwandCount = 1;
        myInfo = partInfo;
        myIsFirst = MeManager.MainPlayer.GetStageCount(myInfo.Id) == 0;
        myNameText.text = Common.Formula.GetStageName(partInfo.Info.Id); ;
        myDescText.text = Common.Formula.GetStageDesc(partInfo.Info.Id); ;

        if (!string.IsNullOrEmpty(partInfo.Info.Icon))
        {
            myIcon.sprite = ResourceManager.Instance.LoadSprite(partInfo.Info.Icon);
        }

        if (myIsFirst)
        {
            // The loop breaks after the first pair, so a single cost item is shown. An empty
            // dictionary leaves the id and count from the previous Init.
            foreach (var pair in partInfo.Info.FirstCost)
            {
                myCostId = pair.Key;
                myCostCount = pair.Value;
                break;
            }
        }
        else
        {
            foreach (var pair in partInfo.Info.RepeatCost)
            {
                myCostId = pair.Key;
                myCostCount = pair.Value;
                break;
            }
        }

        UpdateFtCountText();

        // Icons from any earlier Init are destroyed before the new preview is built.
        foreach (var item in myAwardList)
        {
            Destroy(item.gameObject);
        }
        myAwardList.Clear();
        // The set merges item ids across all reward rules so each item appears once. Amounts are
        // shown only as "?".
        HashSet<int> set = new HashSet<int>();
        List<int> list;
        if (MeManager.MainPlayer.GetStageCount(myInfo.Id) == 0)
        {
            list = partInfo.Info.FirstAwards;
        }
        else
        {
            list = partInfo.Info.RepeatAwards;
        }
        foreach (int i in list)
        {
            var rule = RewardRuleManager.Instance.GetRewardRule(i);
            if (rule != null)
            {
                for (int j = 0; j < rule.IdList.Count; j++)
                {
                    set.Add(rule.IdList[j]);
                }
            }
        }
        foreach (int i in set)
        {
            ItemIcon item = ItemIconManager.Instance.Instantiate(i, myAwardSlot).SetBottomText("?");
            myAwardList.Add(item);
        }

        myBattleObj.SetActive(myIsFirst);
        myMopUpObj.SetActive(!myIsFirst);
    }

    void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        // Only changes to the displayed cost item affect the text.
        if (id != myCostId) { return; }
        UpdateFtCountText();
    }

    void UpdateFtCountText()
    {
        // The counter label is always updated. When the cost amount is 0 the cost text is hidden
        // instead of showing 0.
        myMuCountText.text = string.Format(LanguageManager.Instance.GetText("StagePanel.mop_count"), myFastforwandCount);
        if (myCostCount == 0)
        {
            myCostText.gameObject.SetActive(false);
            return;
        }
        myCostText.gameObject.SetActive(true);
        // For example, a cost of 6 with a counter of 3 needs 18: with 15 in stock the number is
        // red, with 18 or more it is black.
        int need = myCostCount * myFastforwandCount;
        int currentAmount = MeManager.MainPlayer.GetItemAmount(myCostId);
        if (need > currentAmount)
        {
            myCostText.Format(GlobalColors.WrapColor(need.ToString(), GlobalColors.Instance.Red));
        }
        else
        {
            myCostText.Format(GlobalColors.WrapColor(need.ToString(), GlobalColors.Instance.Black));
        }
    }

    void HandleBattleBtnClicked()
    {
        DefaultPopupWindowManager.Instance.SetDefMainPanel(MainTabs.STAGE_PANEL);
        // The default main panel is set to the stage tab before the stage starts. No result
        // callback is passed.
        OperPlayerStartStage.DoOperation(myInfo.Id, null);
    }

    void HandleMopUpClicked()
    {
        // Every repeat cost entry is checked as amount × counter, while the display uses only one
        // entry. The first shortfall shows a message naming the item and stops.
        foreach (var pair in myInfo.Info.RepeatCost)
        {
            int need = pair.Value * myFastforwandCount;
            int currentAmount = MeManager.MainPlayer.GetItemAmount(pair.Key);
            if (need > currentAmount)
            {
                MessageDialog.Popup(string.Format(LanguageManager.Instance.GetText("StagePanel.cost"), Formula.GetItemName(pair.Key)));
                return;
            }
        }
        // The level is captured before the request so the callback can tell whether the mop-up
        // rewards raised it.
        int level = MeManager.MainPlayer.Level;
        OperPlayerMopUpStage.DoOperation(myInfo.Id, myFastforwandCount, (ec, awardList) =>
        {
            if (ec != 0)
            {
                MessageDialog.Popup(ec);
                return;
            }
            WindowManager.Instance.Popup(WindowName.MOP_UP_RESULT_PANEL).GetComponent<MopUpResultPanel>().Init(awardList, myTargetId, myTargetCount);
            if (MeManager.MainPlayer.Level != level)
            {
                WindowManager.Instance.Popup(WindowName.LEVEL_UP_CONFIRM_DIALOG, true).GetComponent<LevelUpConfirmDialog>()
                            .Init(level, MeManager.MainPlayer.Level);
            }
        });
    }

    void HandleAddClicked()
    {
        myFastforwandCount++;
        UpdateFtCountText();
    }

    void HandleMinusClicked()
    {
        myFastforwandCount--;
        if (myFastforwandCount < 1)
        {
            myFastforwandCount = 1;
        }
        UpdateFtCountText();
    }
}
