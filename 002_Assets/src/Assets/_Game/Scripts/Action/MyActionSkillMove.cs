/*
 * Shows a skill move. Start turns the grid TargetPos into a world point and, when a prefab is set,
 * plays it from the applying entity toward that point. OnRemove cleans up and places the entity at
 * that point.
 */
using Common;
using UnityEngine;

public class MyActionSkillMove : MyActionBase<ActionSkillMoveComponent, ActionSkillMoveComponentInfo>
{
    public GameObject myPlayablePrefab;
    private MyPlayable myPlayable;
    private Vector3 myTargetPos;

    private GameObject myTargetGo;

    private void Start()
    {
        myTargetPos = myApplyEntity.myGridTransform.GridToPosition(Component.TargetPos);
        if(myPlayablePrefab!= null)
        {
            // The playable needs a target object, so an empty marker is placed at the point and
            // destroyed in OnRemove.
            myTargetGo = new GameObject("tmp_skill_move_go");
            myTargetGo.transform.position = myTargetPos;
            myPlayable = MyPlayableUtility.PlayPlayable(myPlayablePrefab, myApplyEntity.gameObject, myTargetGo, 1, null);
        }
    }

    private void OnRemove()
    {
        if(myTargetGo != null)
        {
            Destroy(myTargetGo);
        }
        if(myPlayable != null)
        {
            myPlayable.Stop();
        }
        //兜底，确保操作执行完毕坐标和执行位置一致
        myApplyEntity.myTransform.Position = myTargetPos;
    }
}
