/*
 * Stage dialog part whose button sends a touch request for the stage and then closes the window
 * holding this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageTouchUI : StageUI
{
    public Button myTouchBtn;

    private MyStageBehTouch myStageTouch;

    private void Awake()
    {
        myTouchBtn.onClick.AddListener(HandleTouchBtnClicked);
    }

    public override void Init(MyWorldStage stage)
    {
        myStageTouch = stage.GetComponent<MyStageBehTouch>();
    }

    private void HandleTouchBtnClicked()
    {
        OperPlayerStageTouch.DoOperation(myStageTouch.myContainer.Id, myStageTouch.myEntity.Id);

        WindowManager.Instance.Close(gameObject);
    }
}
