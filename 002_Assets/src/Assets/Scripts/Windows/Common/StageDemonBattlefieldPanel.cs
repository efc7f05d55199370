/*
 * Demon battlefield window. Init builds one entry per layer up to the maximum layer. Refresh
 * updates every entry and centres the player's current layer. It also shows the current layer and
 * that layer's hang-up rewards. While enabled, it shows the time since the last claim each second
 * and claims hang-up award messages. The claim button rejects early claims and reports when no
 * award arrived.
 */
using Common;
using System;
using System.Collections;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageDemonBattlefieldPanel : PlayerUIBase, ISwitchableWindow
{
    public Text myCurrentLevelText;
    public Text myCurrentHangUpTimeText;
    public ScrollRect myScrollRect;
    public GameObject myPrefab;
    public Transform myRewardSlot;
    public Button myGetRewardBtn;

    /// <summary>
    /// Layer number to entry object; used to refresh entries and find the one to centre.
    /// </summary>
    private Dictionary<int, GameObject> myLayer2StageItem = new Dictionary<int, GameObject>();
    /// <summary>
    /// Set by HandleReward during a claim so the operation callback knows an award was received.
    /// </summary>
    private bool HandledReward;

    private void Awake()
    {
        myGetRewardBtn.onClick.AddListener(onGetRewardBtnClick);
    }

    private void OnEnable()
    {
        // The award handler is registered only while the window is enabled.
        AwardManager.Instance.RegisterHandler(HandleReward);
        StartCoroutine(UpdateTime());
        Refresh();
    }

    private void OnDisable()
    {
        AwardManager.Instance.RemoveHandler(HandleReward);
        StopAllCoroutines();
    }

    /// <summary>
    /// Returns true to take hang-up awards and open the award dialog; other sources return false.
    /// </summary>
    private bool HandleReward(PlayerAwardMsg msg)
    {
        var sourceOperate = msg.SourceData.SourceOperate;
        if (sourceOperate != SourceOperate.DemonBattlefieldHangUp)
        {
            return false;
        }
        HandledReward = true;
        ItemAwardDialog dialog = WindowManager.Instance.Popup(WindowName.ITEM_AWARD_DIALOG, true).GetComponent<ItemAwardDialog>();
        dialog.Init(msg);
        return true;
    }

    private void onGetRewardBtnClick()
    { 
        if (TimeManager.Instance.CalcTimeElapsed(MeManager.MainPlayer.LastDemonBattlefieldHangUpRewardTime) < Formula.GetDemonBattlefieldTimeDelta)
        {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("StageDemonBattlefieldPanel.get_reward_too_soon"));
            return;
        }

        // Reset before the request; the level is captured to spot a level-up the reward caused.
        HandledReward = false;
        int preLevel = MeManager.MainPlayer.Level;
        OperPlayerGetDemonBattlefieldHangUpReward.DoOperation(() => {
            if (!HandledReward)
            {
                BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("StageDemonBattlefieldPanel.no_reward"));
                return;
            }

            if (MeManager.MainPlayer.Level != preLevel)
            {
                WindowManager.Instance.Popup(WindowName.LEVEL_UP_CONFIRM_DIALOG, true).GetComponent<LevelUpConfirmDialog>().Init(preLevel, MeManager.MainPlayer.Level);
            }
        });
    }

    protected override void Init()
    {
        var layerInfos = StageDemonBattlefieldManager.Instance.GetAllLayerInfo();
        
        UIUtils.DestroyActivedChildren(myScrollRect.content);
        foreach (var pair in layerInfos)
        {
            // Key 0 is skipped; ending at the first layer over the maximum relies on ascending
            // order.
            if (pair.Key == 0)
            {
                continue;
            }
            if (pair.Value.Layer > Formula.MaxStageDemonBattlefieldLayer)
            {
                break;
            }
            GameObject obj = UIUtils.Instantiate(myPrefab, myScrollRect.content, false);
            obj.GetComponent<StageDemonBattlefieldPanelItem>().Init(pair.Value);
            obj.SetActive(true);
            // Dictionary.Add throws if a layer number repeats.
            myLayer2StageItem.Add(pair.Value.Layer, obj);
        }
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        Refresh();
    }

    public void Refresh()
    {
        // Entries exist only after Init; before that only the texts and rewards update.
        if (myLayer2StageItem.Count > 0)
        {
            foreach (var pair in myLayer2StageItem)
            {
                pair.Value.GetComponent<StageDemonBattlefieldPanelItem>().Refresh();
            }

            int layer = MeManager.MainPlayer.DemonBattlefieldLayer;
            // Layer 0 centres the first layer, e.g. a new player sees layer 1.
            if (layer == 0)
            {
                layer++;
            }
            GameObject item;
            if (myLayer2StageItem.TryGetValue(layer, out item))
            {
                RectTransform rt = item.GetComponent<RectTransform>();
                myScrollRect.GetComponent<ScrollRectEnsureVisible>().CenterOnItem(rt);
            }
        }

        myCurrentLevelText.text = MeManager.MainPlayer.DemonBattlefieldLayer.ToString();

        var stageInfo = StageDemonBattlefieldManager.Instance.GetInfoByLayer(MeManager.MainPlayer.DemonBattlefieldLayer);
        UIUtils.DestroyChildren(myRewardSlot);
        foreach (var pair in stageInfo.HangUpReward)
        {
            ItemIcon itemIcon = ItemIconManager.Instance.Instantiate(pair.Key, myRewardSlot, true);
            itemIcon.SetClickSwitchToInfoDialog();
            // Only these two reward ids show an amount; other icons get empty bottom text.
            if (pair.Key == Const.GanwuId || pair.Key == Const.PlayerExpItemId)
            {
                itemIcon.SetBottomCount((int)pair.Value);
            }
            else
            {
                itemIcon.SetBottomText("");
            }
        }
    }

    private IEnumerator UpdateTime()
    {
        while (true)
        {
            TimeSpan delta = TimeManager.Instance.GetDateTime() - TimeManager.ToDateTime(MeManager.MainPlayer.LastDemonBattlefieldHangUpRewardTime);
            // Total hours can exceed 24, e.g. 26 hours 5 minutes 3 seconds shows 26, 5 and 3.
            myCurrentHangUpTimeText.text = string.Format("{0}时{1}分{2}秒", (int)delta.TotalHours, delta.Minutes, delta.Seconds);
            yield return new WaitForSeconds(1f);
        }
    }

    #region 实现接口 ISwitchableWindow

    /// <summary>
    /// Switch data is ignored; opening the window needs no arguments.
    /// </summary>
    public void SwitchTo(object data)
    {

    }

    #endregion 实现接口 ISwitchableWindow
}
