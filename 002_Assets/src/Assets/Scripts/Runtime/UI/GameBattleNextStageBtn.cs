/*
 * Button that asks to start the stage whose id is one above the current game's stage. Start
 * disables it when StageManager has no info for that id, and a click sends OperPlayerStartStage
 * with a null second argument.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class GameBattleNextStageBtn : MonoBehaviour
{
    protected CSLeaker __leaker;

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(onBtnClick);
        __leaker = CSLeaker.Create(this);
    }

    private void Start()
    {
        int nextStageId = MeManager.MainGame.StageId + 1;
        var info = StageManager.Instance.GetInfo(nextStageId);
        if (info == null)
        {
            GetComponent<Button>().interactable = false;
        }
    }

    private void onBtnClick()
    {
        OperPlayerStartStage.DoOperation(MeManager.MainGame.StageId + 1, null);
    }
}
