/*
 * Shows the description text for the stage's class in its current state.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class StageStateDesc : StageUI
{
    public Text myDescText;

    public override void Init(MyWorldStage stage)
    {
        myDescText.text = Formula.GetStageStateDesc(stage.myEntity.ClassId, stage.Component.State);
    }
}
