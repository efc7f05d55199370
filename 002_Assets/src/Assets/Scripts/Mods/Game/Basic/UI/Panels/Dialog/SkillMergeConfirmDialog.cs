/*
 * Shows a confirmation dialog for merging skill pieces into a skill. Init looks up how many pieces
 * the skill's rank needs, then shows owned against required pieces and the resulting skill icon at
 * level 1. The merge button checks the piece count again before sending the merge operation. The
 * reply closes the dialog, and the success callback runs only when the error code is 0. For the
 * object's whole lifetime it also registers an award handler that takes skill-merge award messages
 * and opens the item award dialog for them.
 */
using System;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class SkillMergeConfirmDialog : MonoBehaviour {
    public Button myMergeBtn;
    public ItemIconSkillPiece SkillPiece;
    public ItemIconSkill SkillIcon;

    /// <summary>
    /// Set by Init and read by the button handler, so Init has to run before a click can check the
    /// right skill.
    /// </summary>
    int SkillId;
    int NeedPiece;
    event Action OnMergeSuccess;

    private void Awake() {
        myMergeBtn.onClick.AddListener(OnMergeBtnClick);
        // Registered in Awake and removed in OnDestroy, so the handler stays active even while the
        // dialog is hidden.
        AwardManager.Instance.RegisterHandler(HandleAward);
    }

    private void OnDestroy() {
        AwardManager.Instance.RemoveHandler(HandleAward);
    }

    public void Init(int skillId, Action onMergeSuccess = null) {
        SkillId = skillId;

        var skillInfo = ItemManager.Instance.GetInfo(skillId);
        var rankInfo = SkillRankManager.Instance.GetInfo(skillInfo.Rank);
        NeedPiece = rankInfo.Piece;
        OnMergeSuccess += onMergeSuccess;

        // A skill's piece item id is the skill id plus SKILL_PIECE_OFFSET.
        var myPiece = MeManager.MainPlayer.GetItemAmount(skillId + SkillManager.SKILL_PIECE_OFFSET);
        SkillPiece.Init(skillId + SkillManager.SKILL_PIECE_OFFSET, false).SetBottomRequireCount(myPiece, NeedPiece);
        SkillIcon.Init(skillId, true);
        SkillIcon.SetBottomLevel(1);
    }

    bool HandleAward(PlayerAwardMsg msg) {
        // Awards from any other source return false without opening a dialog.
        if (msg.SourceData.SourceOperate != SourceOperate.SkillMerge) {
            return false;
        }

        var dialog = WindowManager.Instance.Popup(WindowName.ITEM_AWARD_DIALOG)
            .GetComponent<ItemAwardDialog>();
        dialog.Init(msg);

        return true;
    }

    void OnMergeBtnClick() {
        // Checked again on click because the owned piece count can change after Init.
        if (MeManager.MainPlayer.GetItemAmount(SkillId + SkillManager.SKILL_PIECE_OFFSET) < NeedPiece) {
            BroadcastManager.Instance.SystemMsg("材料不足");
            return;
        }

        // The dialog closes on any error code, but the success callback runs only for 0.
        OperPlayerSkillMerge.DoOperation(SkillId, ec => {
            WindowManager.Instance.Close(gameObject);
            if (ec == 0) {
                OnMergeSuccess?.Invoke();
            }
        });
    }
}
