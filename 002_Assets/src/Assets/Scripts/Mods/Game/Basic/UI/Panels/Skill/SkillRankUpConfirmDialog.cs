/*
 * Shows the result of a rank-up: the skill icon, the text for the new rank, and a prop comparison
 * between the given before and after level and rank.
 */
using Common;
using UnityEngine;

public class SkillRankUpConfirmDialog : MonoBehaviour {
    public ItemIconSkill SkillIcon;
    public UnityEngine.UI.Text myRankText;
    public SkillPanelPropPanel myPropPanel;

    protected CSLeaker __leaker;

    void Awake() {
        __leaker = CSLeaker.Create(this);
    }

    internal void Init(ItemData skillItem, int level, int rank, int nextLevel, int nextRank) {
        SkillIcon.Init(skillItem, true);
        myRankText.text = Formula.GetItemRankText(nextRank);
        myPropPanel.Init(skillItem.Id, level, rank, nextLevel, nextRank);
    }
}
