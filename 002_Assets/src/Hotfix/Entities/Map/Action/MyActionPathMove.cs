/*
 * Starts a path move on the applied entity's MoveAgent when the action starts, unless it is a user
 * move of the local character; removing the action stops that agent.
 */
using Common;

public class MyActionPathMove : MyActionBase<ActionPathMoveComponent> {

    private MoveAgent myMoveAgent;

    private void Start()
    {
        LogUtils.Info($"MyActionPathMove Start, id:{myEntity.Id}");
        if (Component.UserMove && MapRoot.Instance.myMeCharacter != null && MapRoot.Instance.myMeCharacter.myEntity == myApplyEntity)
        {
            return;
        }
        myMoveAgent = myApplyEntity.GetComponent<MoveAgent>();
        myMoveAgent.Move(Component.Path, Component.Speed, Component.StartTime);
    }

    private void OnRemove()
    {
        LogUtils.Info($"MyActionPathMove OnRemove, id:{myEntity.Id}");
        // myMoveAgent stays null when Start returned early, so the local character's own move is
        // not stopped here.
        if (myMoveAgent != null)
        {
            myMoveAgent.Stop();
        }
    }
}
