/*
 * Fast-forward button, set up once the game is initialised. GM players always get it. For other
 * players the current stage's info decides, using FirstCanFastforward when the player's count for
 * that stage is 0 and RepeatCanFastforward otherwise. When fast-forward is not allowed, the button
 * object is hidden and no click listener is added.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class GameFastforwardBtn : GameUIBase
{
    public Button myBtn;
    protected override void Init()
    {
        base.Init();
        if (!MeManager.MainPlayer.Gm)
        {
            int stageId = MeManager.MainGame.StageId;
            Common.StageInfo stageInfo = StageManager.Instance.GetInfo(stageId);
            if (MeManager.MainPlayer.GetStageCount(stageId) == 0)
            {
                if (!stageInfo.FirstCanFastforward)
                {
                    gameObject.SetActive(false);
                    return;
                }
            }
            else
            {
                if (!stageInfo.RepeatCanFastforward)
                {
                    gameObject.SetActive(false);
                    return;
                }
            }
        }
        myBtn.onClick.AddListener(HandleOnClick);
    }

    private void HandleOnClick()
    {
        GamePlayManager.Instance.Fastforward();
    }

}
