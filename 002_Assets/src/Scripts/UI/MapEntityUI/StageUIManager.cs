/*
 * Handles clicks on map entities that are active stages. A click is ignored when the main
 * character or its action agent is missing. It is also ignored when the character is flying and
 * the stage is not a fly stage, or is landed and the stage is not a land stage. A stage whose
 * current state config names a UI opens that window as a StageDialog; otherwise a battle or touch
 * behaviour sends the matching request directly.
 */
using UnityEngine;

public class StageUIManager : MonoBehaviour
{
    private void Start()
    {
        MapControlManager.Instance.OnEntityClick += Instance_OnEntityClick;
    }

    private void OnDestroy()
    {
        if (MapControlManager.Instance != null)
        {
            MapControlManager.Instance.OnEntityClick -= Instance_OnEntityClick;
        }
    }

    private void Instance_OnEntityClick(MyEntity entity)
    {
        MyWorldStage stage = entity.GetComponent<MyWorldStage>();
        if (stage == null)
        {
            return;
        }

        if (!stage.Component.IsActive())
        {
            return;
        }

        MyMapCharacter player = MapRoot.Instance.myMeCharacter;
        if (player == null)
        {
            return;
        }

        MyActionAgent agent = player.GetComponent<MyActionAgent>();
        if (agent == null)
        {
            return;
        }

        // A character holding both action types must pass both checks.
        if (agent.Component.HasActionType(Common.ActionType.WorldFly))
        {
            if (!stage.myFlyStage)
            {
                return;
            }
        }

        if (agent.Component.HasActionType(Common.ActionType.WorldLand))
        {
            if (!stage.myLandStage)
            {
                return;
            }
        }

        MyWorldStage.StageStateCfg cfg = stage.GetCurStateCfg();
        if (cfg != null && !string.IsNullOrEmpty(cfg.myUIName))
        {
            WindowManager.Instance.Popup(cfg.myUIName, true).GetComponent<StageDialog>().Init(stage);

            return;
        }

        (Common.EcComponent, int) stateBehaviour = stage.Component.GetStateBehaviourComponent();
        if (stateBehaviour.Item1 is Common.StageBehBattleComponent)
        {
            OperPlayerStageBattle.DoOperation(entity.myContainer.Id, entity.Id, MapRoot.Instance.myMeCharacter.myTransform.Position);
        }
        else if (stateBehaviour.Item1 is Common.StageBehTouchComponent)
        {
            OperPlayerStageTouch.DoOperation(entity.myContainer.Id, entity.Id);
        }
    }
}
