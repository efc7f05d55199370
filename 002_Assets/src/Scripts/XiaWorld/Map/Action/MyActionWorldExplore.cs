/*
 * Switches the map camera to explore mode aimed at myApplyEntity's position when the action
 * starts. It also plays myExploreEffect there when one is assigned, and stops that effect when the
 * component is destroyed.
 */
using UnityEngine;

public class MyActionWorldExplore : MyActionBase<Common.ActionWorldExploreComponent>
{
    public GameObject myExploreEffect;

    private MyPlayable myPlayable;

    private void Start()
    {
        MapCameraManager.Instance.SetCameraType(MapCameraManager.CameraType.Explore);
        MapCameraManager.Instance.GetCurCameraController().GetComponent<FixCameraController>().SetTarget(myApplyEntity.myTransform.Position);
        if (myExploreEffect != null)
        {
            myPlayable = MyPlayableUtility.PlayPlayable(myExploreEffect, myApplyEntity.gameObject, myApplyEntity.myTransform.Position);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // myPlayable stays null when no effect prefab was assigned, so stopping is skipped.
        if (myPlayable != null)
        {
            myPlayable.Stop(false);
        }
    }
}
