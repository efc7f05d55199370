/*
 * Fades stage name labels according to the main character's height between the fly and land
 * heights. Labels of fly-only stages get one alpha, and labels of land-only stages get the
 * complementary alpha. Stages marked both or neither, and entities that are not stages, are left
 * alone. Alpha is recomputed only after the height moves at least myInterval, and each new label
 * gets the current alpha at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageNameUIHandler : MapUIBase
{
    public const float myInterval = 0.1f;

    EntityNameUIManager myNameUIManager;

    private float myFlyHeight;
    private float myLandHeight;

    private float myFlyAplha;
    private float myLandAlpha;

    [Tooltip("从天上到地面，只在地面显示的UI的透明度变化曲线")]
    public AnimationCurve myLandCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));

    /// <summary>
    /// Starts at float.MinValue so the first Update always passes the interval check.
    /// </summary>
    private float myPreHeight = float.MinValue;

    protected override void Init()
    {
        myNameUIManager = GetComponent<EntityNameUIManager>();
        myNameUIManager.OnUiAdd += MyNameUIManager_OnUiAdd;

        MyWorld world = MapRoot.Instance.myMap.GetComponent<MyWorld>();
        myFlyHeight = world.Info.FlyHeight;
        myLandHeight = world.Info.LandHeight;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (myNameUIManager != null)
        {
            myNameUIManager.OnUiAdd -= MyNameUIManager_OnUiAdd;
        }
    }

    private void MyNameUIManager_OnUiAdd(EntityNameUI ui)
    {
        // Before the first Update both alphas are still 0, so labels added then start hidden.
        UpdateUIAlpha(ui);
    }

    private void Update()
    {
        if (MapRoot.Instance.myMeCharacter == null)
        {
            return;
        }

        float height = MapRoot.Instance.myMeCharacter.transform.position.y;

        if (Mathf.Abs(myPreHeight - height) < myInterval)
        {
            return;
        }
        myPreHeight = height;

        // This is 0 at fly height and 1 at land height; for example, with fly 20 and land 0, a
        // height of 5 gives 0.75. Values outside the range reach the curve unclamped.
        float percent = (height - myFlyHeight) / (myLandHeight - myFlyHeight);
        myLandAlpha = myLandCurve.Evaluate(percent);
        myFlyAplha = 1 - myLandAlpha;

        foreach (KeyValuePair<int, EntityNameUI> kvp in myNameUIManager.myUiDict)
        {
            UpdateUIAlpha(kvp.Value);
        }
    }

    private void UpdateUIAlpha(EntityNameUI ui)
    {
        MyWorldStage stageComp = ui.myEntity.GetComponent<MyWorldStage>();
        if (stageComp == null)
        {
            return;
        }

        if (stageComp.myFlyStage && stageComp.myLandStage)
        {
            return;
        }

        if (!stageComp.myFlyStage && !stageComp.myLandStage)
        {
            return;
        }

        ui.SetAlpha(stageComp.myFlyStage ? myFlyAplha : myLandAlpha);
    }
}
