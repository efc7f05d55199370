/*
 * Shows the stage button while a stage is touched and hides it when touch ends, setting it up
 * again for each newly touched stage.
 */
using UnityEngine;

public class StageBtnUIManager : MonoBehaviour
{
    public StageBtn myStageBtn;

    private void Start()
    {
        StageTouchManager.Instance.OnTouchStage += Instance_OnTouchStage;
    }

    private void OnDestroy()
    {
        if (StageTouchManager.Instance != null)
        {
            StageTouchManager.Instance.OnTouchStage -= Instance_OnTouchStage;
        }
    }

    /// <summary>
    /// preStage is not used here; only the newly touched stage matters.
    /// </summary>
    private void Instance_OnTouchStage(MyWorldStage preStage, MyWorldStage stage)
    {
        if (stage == null)
        {
            myStageBtn.gameObject.SetActive(false);

            return;
        }

        myStageBtn.gameObject.SetActive(true);
        myStageBtn.Init(stage);
    }
}
