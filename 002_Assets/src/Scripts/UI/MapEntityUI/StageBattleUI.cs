/*
 * Stage dialog part whose button requests a battle at the stage, sending the stage's container id,
 * its entity id and the player's current position.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class StageBattleUI : StageUI
{
    public Button myBattleBtn;

    /// <summary>
    /// Set in Init; the click handler needs Init to have run on a stage that has MyStageBehBattle.
    /// </summary>
    private MyStageBehBattle myStageBattle;

    private void Awake()
    {
        myBattleBtn.onClick.AddListener(HandleBattleBtnClicked);
    }

    public override void Init(MyWorldStage stage)
    {
        myStageBattle = stage.GetComponent<MyStageBehBattle>();
    }

    private void HandleBattleBtnClicked()
    {
        OperPlayerStageBattle.DoOperation(myStageBattle.myContainer.Id, myStageBattle.myEntity.Id, MapRoot.Instance.myMeCharacter.myTransform.Position);
    }
}
