/*
 * The entry button for the secret area. While the SecretArea function is limited for the main
 * player, the button is non-interactive and a level-requirement label is shown. It rechecks on
 * every level change.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSecretAreaBtn : MonoBehaviour
{
    public Button myBtn;
    public GameObject myLimitObj;
    public Text myLimitText;
    Common.FunctionLimitInfo info;

    protected CSLeaker __leaker;

    void Awake()
    {
        myBtn.onClick.AddListener(onBtnClick);
        // Awake uses MeManager.MainPlayer directly, so a main player must exist before this object
        // wakes.
        MeManager.MainPlayer.OnLevelUpdate += MainPlayer_OnLevelUpdate;
        Refresh();
    }

    void OnDestroy()
    {
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnLevelUpdate -= MainPlayer_OnLevelUpdate;
        }
    }

    void onBtnClick()
    {
        WindowSwitchManager.Instance.Popup(WindowName.STAGE_SECRET_AREA_PANEL, null);
    }

    void MainPlayer_OnLevelUpdate(int obj)
    {
        Refresh();
    }

    void Refresh()
    {
        bool isLmit = Common.FunctionLimitManager.Instance.IsLimit(MeManager.MainPlayer, Common.FunctionType.SecretArea, 0);
        myBtn.interactable = !isLmit;
        myLimitObj.SetActive(isLmit);
        Common.FunctionLimitInfo info = Common.FunctionLimitManager.Instance.GetLimitInfo(Common.FunctionType.SecretArea, 0);
        // The label always carries the required value from the limit info. The limit object alone
        // decides whether it is seen.
        myLimitText.text = string.Format(LanguageManager.Instance.GetText("function_limit_level"), info.Val);
    }
}
