/*
 * Single button for the currently touched stage, showing one of three icons. A stage whose current
 * state config names a UI gets the view icon. Otherwise a battle behaviour gets the battle icon,
 * and any other behaviour gets the touch icon. Clicking reports the stage's entity as clicked to
 * the map control.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class StageBtn : MonoBehaviour
{
    public GameObject myTouchObj;
    public GameObject myBattleObj;
    public GameObject myViewObj;

    public Button myBtn;

    private MyWorldStage myStage;

    private void Awake()
    {
        myBtn.onClick.AddListener(HandleOnClick);
    }

    public void Init(MyWorldStage stage)
    {
        myStage = stage;

        MyWorldStage.StageStateCfg cfg = stage.GetCurStateCfg();
        if (cfg != null && !string.IsNullOrEmpty(cfg.myUIName))
        {
            myBattleObj.SetActive(false);
            myTouchObj.SetActive(false);
            myViewObj.SetActive(true);

            return;
        }

        if (stage.Component.GetStateBehaviourComponent().Item1 is StageBehBattleComponent)
        {
            myBattleObj.SetActive(true);
            myTouchObj.SetActive(false);
            myViewObj.SetActive(false);
        }
        else
        {
            myBattleObj.SetActive(false);
            myTouchObj.SetActive(true);
            myViewObj.SetActive(false);
        }
    }

    private void HandleOnClick()
    {
        MapControlManager.Instance.FireEntityClick(myStage.myEntity);
    }
}
