/*
 * Button that opens the demon battlefield panel. It is disabled and shows a level-limit note while
 * the function is locked for the main player. The state is recomputed in Awake and on each level
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageDemonBattlefieldBtn : MonoBehaviour
{
    public Button myBtn;
    public GameObject myLimitObj;
    public Text myLimitText;

    private Common.FunctionLimitInfo info;

    protected CSLeaker __leaker;

    private void Awake()
    {
        myBtn.onClick.AddListener(onBtnClick);
        // Subscribed in Awake, so a main player must exist when this object wakes.
        MeManager.MainPlayer.OnLevelUpdate += MainPlayer_OnLevelUpdate;
        Refresh();
    }

    private void OnDestroy()
    {
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnLevelUpdate -= MainPlayer_OnLevelUpdate;
        }
    }

    private void onBtnClick()
    {
        WindowSwitchManager.Instance.Popup(WindowName.STAGE_DEMON_BATTLEFIELD_PANEL);
    }

    private void MainPlayer_OnLevelUpdate(int obj)
    {
        Refresh();
    }

    private void Refresh()
    {
        var isLimit = Common.FunctionLimitManager.Instance.IsLimit(MeManager.MainPlayer, Common.FunctionType.DemonBattlefield, 0);
        // The limit note and the disabled state always flip together.
        myBtn.interactable = !isLimit;
        myLimitObj.SetActive(isLimit);
        var info = Common.FunctionLimitManager.Instance.GetLimitInfo(Common.FunctionType.DemonBattlefield, 0);
        // The note text always shows the required value, even when unlocked, since its object is
        // only hidden.
        myLimitText.text = string.Format(LanguageManager.Instance.GetText("function_limit_level"), info.Val);
    }
}
