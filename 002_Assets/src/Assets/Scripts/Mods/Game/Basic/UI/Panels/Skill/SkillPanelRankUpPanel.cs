/*
 * Shows the rank-up tab: the current and next rank, pieces owned against pieces needed for the
 * next rank, and a stat preview from the current rank to the next at the same level. At max rank,
 * the button is disabled, the preview compares the rank with itself, and the listed objects are
 * hidden. A click with enough pieces sends the rank-up operation. Its callback updates the center
 * icon, opens a confirm dialog with the ranks captured at the last refresh, and then redraws the
 * panel.
 */
using Common;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillPanelRankUpPanel : MonoBehaviour {
    public SkillPanel mySkillPanel;
    public Text mySkillNameText;
    public Text myRankText;
    public Text myNextRankText;
    public SkillPanelPropPanel myPropPanel;
    public Text mySkillDescText;
    public ItemIcon mySkillPiece;
    public Button myRankUpBtn;
    public List<GameObject> myRankMaxHideGos;

    ItemData SkillItem;
    ItemParamSkill SkillParam;
    /// <summary>
    /// CanRankUp, CurrentRank and NextRank are assigned only below max rank; at max rank they keep
    /// older values while the button is not interactable.
    /// </summary>
    bool CanRankUp;
    int CurrentRank;
    int NextRank;

    protected CSLeaker __leaker;

    void Awake() {
        myRankUpBtn.onClick.AddListener(OnRankUpBtnClick);
        __leaker = CSLeaker.Create(this);
    }

    public void InitDetailPanel(ItemData skillItem, ItemParamSkill skillParam) {
        SkillItem = skillItem;
        SkillParam = skillParam;

        RefreshDetailPanel();
    }

    void RefreshDetailPanel() {
        mySkillNameText.text = Formula.GetItemName(SkillItem.Info.ClassId);
        myRankText.text = Formula.GetSkillRankText(SkillParam.Rank);

        if (SkillParam.Rank < Formula.MaxRank) {
            CurrentRank = SkillParam.Rank;
            NextRank = Formula.CalcPlayerSkillNextRank(SkillParam.Rank);
            myNextRankText.text = Formula.GetSkillRankText(NextRank);
            // The piece requirement comes from the next rank's info, not the current rank's.
            var rankInfo = SkillRankManager.Instance.GetInfo(NextRank);
            var myPiece = MeManager.MainPlayer.GetItemAmount(SkillItem.Info.ClassId + SkillManager.SKILL_PIECE_OFFSET);
            mySkillPiece.Init(SkillItem.Info.ClassId + SkillManager.SKILL_PIECE_OFFSET, true).SetBottomRequireCount(myPiece, rankInfo.Piece)
                .SetClickSwitchToInfoDialog();

            CanRankUp = MeManager.MainPlayer.GetItemAmount(SkillItem.Info.ClassId + SkillManager.SKILL_PIECE_OFFSET) >= rankInfo.Piece;
            // Stays interactable even without enough pieces, so a click can report the shortage.
            myRankUpBtn.interactable = true;

            myPropPanel.Init(SkillItem.Id, SkillParam.Level, SkillParam.Rank, SkillParam.Level, NextRank, true);
        } else {
            myRankUpBtn.interactable = false;
            myPropPanel.Init(SkillItem.Id, SkillParam.Level, SkillParam.Rank, true);
        }

        mySkillDescText.text = Formula.GetSkillFunctionDesc(SkillItem.Id, SkillParam.Level, SkillParam.Rank);

        foreach (var item in myRankMaxHideGos) {
            // These objects are active only while the rank is below MaxRank.
            item.SetActive(SkillParam.Rank < Formula.MaxRank);
        }
    }
    void OnRankUpBtnClick() {
        if (!CanRankUp) {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("SkillPanel.SkillPieceNotEnough"));
            return;
        }

        OperPlayerSkillRankUp.DoOperation(SkillItem.Info.ClassId, () => {
            var param = SkillItem.GetParam<ItemParamSkill>();
            mySkillPanel.myCenterItem.Init(SkillItem.Info.ClassId, () => Formula.Rank2Quality(param.Rank));
            // CurrentRank and NextRank still hold the values from before the operation, because
            // RefreshDetailPanel overwrites them afterwards. The level is passed twice because a
            // rank-up leaves the level unchanged.
            WindowManager.Instance.Popup(WindowName.SKILL_RANK_UP_CONFIRM_DIALOG).GetComponent<SkillRankUpConfirmDialog>()
                .Init(SkillItem, SkillParam.Level, CurrentRank, SkillParam.Level, NextRank);
            RefreshDetailPanel();
        });
    }
}
