/*
 * While the action runs, the acting entity sits at the furniture's animation offset; on removal it
 * moves to the operate offset. Both times it faces OperateAngle about the vertical axis.
 */
using Common;
using UnityEngine;

public class MyActionUseFurniture : MyActionBase<ActionUseFurnitureComponent>
{
    private MyHomeActionFurniture Furniture;
    private MyEntity ApplyEntity;

    private void Start()
    {
        // The lookup result is used directly, so the furniture entity must exist when the action
        // starts.
        Furniture = myContainer.GetEntity(
            Component.FurnitureId).GetComponent<MyHomeActionFurniture>();
        ApplyEntity = myApplyEntity;
        ApplyEntity.transform.position =
            Furniture.myTransform.Position + Furniture.Component.Info.AnimOffset;
        ApplyEntity.transform.rotation =
            Quaternion.AngleAxis(Furniture.Component.Info.OperateAngle, Vector3.up);
    }

    private void OnRemove()
    {
        ApplyEntity.transform.position =
            Furniture.myTransform.Position + Furniture.Component.Info.OperateOffset;
        ApplyEntity.transform.rotation =
            Quaternion.AngleAxis(Furniture.Component.Info.OperateAngle, Vector3.up);
    }
}
