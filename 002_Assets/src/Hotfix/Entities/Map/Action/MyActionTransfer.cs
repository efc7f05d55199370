/*
 * When the action is removed, places the applied entity at Pos and, if EndAngle is zero or more,
 * turns it to that yaw around world up; Start only logs.
 */
using Common;

public class MyActionTransfer : MyActionBase<ActionTransferComponent> {

    private void Start()
    {
        LogUtils.Info($"MyActionTransfer Start, id:{myEntity.Id}");
    }

    private void OnRemove()
    {
        LogUtils.Info($"MyActionTransfer OnRemove, id:{myEntity.Id}");
        myApplyEntity.transform.position = Component.Pos;
        if (Component.EndAngle >= 0)
        {
            myApplyEntity.transform.rotation = UnityEngine.Quaternion.AngleAxis(Component.EndAngle, UnityEngine.Vector3.up);
        }
    }

}
