/*
 * Battle speed toggle. Each click moves to the next entry of Const.BattleSpeeds, wrapping to 0,
 * saves the index in SettingManager and applies the speed to Time.timeScale. While the
 * BattleAccelerate function is limited for the player, the speed is forced to index 0 and a click
 * only broadcasts a message naming the unlocking stage. Time.timeScale goes back to 1 when the
 * game ends and when this object is destroyed.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class GameSpeedUI : MonoBehaviour
{
    public Text mySpeedText;
    public Button mySwitchBtn;
    public GameObject myLockObj;

    bool isLock;
    int myIndex;

    void Start()
    {
        // Runs before the saved index is read, so a locked player's setting is already reset to 0.
        UpdateLock();
        mySwitchBtn.onClick.AddListener(HandleOnClick);
        myIndex = SettingManager.Instance.BattleSpeed;
        UpdateSpeed();
        GamePlayManager.Instance.OnGameEnd += Instance_OnGameEnd;
    }

    private void OnDestroy()
    {
        Time.timeScale = 1;
        if (GamePlayManager.Instance != null)
        {
            GamePlayManager.Instance.OnGameEnd -= Instance_OnGameEnd;
        }
    }

    private void Instance_OnGameEnd()
    {
        Time.timeScale = 1;
    }

    void HandleOnClick()
    {
        if (isLock)
        {
            var info = FunctionLimitManager.Instance.GetLimitInfo(Common.FunctionType.BattleAccelerate, 0);
            string tips = string.Format(LanguageManager.Instance.GetText("function_limit_stage"),
                        Formula.GetStageName(info.Val));
            BroadcastManager.Instance.SystemMsg(tips);
            return;
        }
        myIndex++;
        if (myIndex >= Const.BattleSpeeds.Count)
        {
            myIndex = 0;
        }
        SettingManager.Instance.BattleSpeed = myIndex;
        UpdateSpeed();
    }

    private void UpdateSpeed()
    {
        float speed = Const.BattleSpeeds[myIndex];
        mySpeedText.text = Mathf.RoundToInt(speed).ToString();
        Time.timeScale = speed;
    }

    private void UpdateLock()
    {
        isLock = FunctionLimitManager.Instance.IsLimit(MeManager.MainPlayer, Common.FunctionType.BattleAccelerate, 0);
        myLockObj.SetActive(isLock);
        if (isLock)
        {
            myIndex = 0;
            SettingManager.Instance.BattleSpeed = myIndex;
            UpdateSpeed();
        }
    }
}
