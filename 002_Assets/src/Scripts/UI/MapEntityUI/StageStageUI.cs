/*
 * Stage dialog part for a stage-type stage. Init lists the first-clear award items, and the button
 * requests entering the stage at the player's position. Each Init destroys the previous icons
 * before building new ones.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageStageUI : StageUI
{
    public Button myBattleBtn;
    public Transform myAwardSlot;

    private MyStageBehStage myStageStage;

    private List<ItemIcon> myAwardList = new List<ItemIcon>();

    private void Awake()
    {
        myBattleBtn.onClick.AddListener(HandleBattleBtnClicked);
    }

    public override void Init(MyWorldStage stage)
    {
        myStageStage = stage.GetComponent<MyStageBehStage>();

        foreach (ItemIcon item in myAwardList)
        {
            GameObject.Destroy(item.gameObject);
        }
        myAwardList.Clear();

        // A set, so an item that appears in several reward rules is shown only once.
        HashSet<int> itemIdList = new HashSet<int>();

        // The current state's behaviour index selects which entry of StageIdList supplies the
        // awards.
        int stageClassId = myStageStage.Info.StageIdList[stage.GetCurStateInfo().Behaviour.CompIndex];
        StageInfo cfg = StageManager.Instance.GetInfo(stageClassId);
        foreach (int ruleId in cfg.FirstAwards)
        {
            RewardRuleConfig rule = RewardRuleManager.Instance.GetRewardRule(ruleId);
            // Reward rule ids that are not found are skipped.
            if (rule != null)
            {
                foreach (int itemId in rule.IdList)
                {
                    itemIdList.Add(itemId);
                }
            }
        }

        foreach (int itemId in itemIdList)
        {
            var item = ItemIconManager.Instance.Instantiate(itemId, myAwardSlot, true).SetBottomText("");
            myAwardList.Add(item);
        }
    }

    private void HandleBattleBtnClicked()
    {
        OperPlayerStageStage.DoOperation(myStageStage.myContainer.Id, myStageStage.myEntity.Id, MapRoot.Instance.myMeCharacter.myTransform.Position);
    }
}
