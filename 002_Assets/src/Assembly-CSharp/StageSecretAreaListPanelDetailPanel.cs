/*
 * The detail pane for one secret area stage. It shows a title from element and level, the
 * recommended level, the first cost coloured by affordability, and a de-duplicated reward preview.
 * A click saves this stage level to PlayerPrefs and stops with a system message if the player
 * cannot pay. Otherwise it queues the secret area panel to reopen on the main scene with this
 * element and starts the stage. Item count events re-colour the cost when the cost item changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageSecretAreaListPanelDetailPanel : PlayerUIBase
{
    public Text myTitleText;
    public MultiLanguageText myCostText;
    public MultiLanguageText myRecommendLevelText;
    public Transform mySlot;
    public Button myBtn;

    int myCostId;
    int myCostCount;

    Common.StagePartInfoSecretArea myPartInfo;

    void Awake()
    {
        myBtn.onClick.AddListener(onBtnClick);
        // Subscribed in Awake and removed in OnDestroy, so updates arrive for the object's whole
        // life, not only while it is visible.
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
    }

    void onBtnClick()
    {
        // Saved before the cost check, so even an unaffordable attempt makes this level the list's
        // pre-selection.
        PlayerPrefs.SetInt(string.Format("StageSecretAreaPanelData_{0}_{1}",MeManager.MainPlayer.Id , myPartInfo.ElementType.ToString()), myPartInfo.StageLevel);
        // Only the single stored FirstCost entry is checked here.
        if (MeManager.MainPlayer.GetItemAmount(myCostId) < myCostCount)
        {
            BroadcastManager.Instance.SystemMsg(string.Format(LanguageManager.Instance.GetText("StagePanel.cost"), Common.Formula.GetItemName(myCostId)));
            return;
        }
        DefaultPopupWindowManager.Instance.Enqueue(MySceneManager.Instance.myMainScene, WindowName.STAGE_SECRET_AREA_PANEL,
             new StageSecretAreaPanelSwitchData() { ElementType = myPartInfo.ElementType });
        OperPlayerStartStage.DoOperation(myPartInfo.Id, (ec) => { });
    }

    public void Init(Common.StagePartInfoSecretArea info)
    {
        myPartInfo = info;
        myTitleText.text = LanguageManager.Instance.GetText("StageSecretAreaListPanel.title_" + info.ElementType.ToString()) +
            LanguageManager.Instance.GetText(string.Format("stage_level_{0}", info.StageLevel));
        myRecommendLevelText.Format(info.RecommendLevel);
        // FirstCost is used even for stages already cleared. Only its first entry is kept.
        foreach (var pair in info.Info.FirstCost)
        {
            myCostId = pair.Key;
            myCostCount = pair.Value;
            break;
        }
        UpdateFtCountText();

        HashSet<int> set = new HashSet<int>();
        List<int> list;
        // First-clear awards are previewed until the stage has been cleared once, and repeat
        // awards after that.
        if (MeManager.MainPlayer.GetStageCount(info.Id) == 0)
        {
            list = info.Info.FirstAwards;
        }
        else
        {
            list = info.Info.RepeatAwards;
        }
        foreach (int i in list)
        {
            var rule = Common.RewardRuleManager.Instance.GetRewardRule(i);
            if (rule != null)
            {
                for (int j = 0; j < rule.IdList.Count; j++)
                {
                    set.Add(rule.IdList[j]);
                }
            }
        }
        // Previous icons are destroyed before the new set is added. Amounts show as "?".
        UIUtils.DestroyChildren(mySlot);
        foreach (int i in set)
        {
            ItemIconManager.Instance.Instantiate(i, mySlot).SetBottomText("?").SetClickSwitchToInfoDialog();

        }
    }

    void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, Common.AwardSourceData sourceData)
    {
        if (id != myCostId) { return; }
        UpdateFtCountText();
    }

    void UpdateFtCountText()
    {
        // For example, a cost of 5 with 3 in stock shows 5 in red; with 5 or more it shows black.
        int currentAmount = MeManager.MainPlayer.GetItemAmount(myCostId);
        if (myCostCount > currentAmount)
        {
            myCostText.Format(GlobalColors.WrapColor(myCostCount.ToString(), GlobalColors.Instance.Red));
        }
        else
        {
            myCostText.Format(GlobalColors.WrapColor(myCostCount.ToString(), GlobalColors.Instance.Black));
        }
    }
}
