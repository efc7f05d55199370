/*
 * Shows one achievement row: its description, one reward icon per reward entry, a Main-type flag
 * passed to ConditionObj and ConditionColor, and a claim button or finished mark by state. A claim
 * sends the operation and refreshes the owning panel in its callback.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class AchievementPanelItem : PlayerUIBase
{
    public Text myTitleText;
    public Transform myRewardSlot;
    public Button myGetRewardBtn;
    public GameObject myFinishObj;

    private AchievementPanel myPanel;
    private AchievementInfo myAchievementInfo;

    private void Awake()
    {
        myGetRewardBtn.onClick.AddListener(onGetRewardBtnClick);
    }

    public void Init(AchievementInfo achievementInfo, AchievementPanel panel)
    {
        myAchievementInfo = achievementInfo;
        myPanel = panel;
        myTitleText.text = achievementInfo.Desc;
        // Clears icons left by an earlier Init so rewards do not stack.
        UIUtils.DestroyChildren(myRewardSlot);
        foreach (var kv in achievementInfo.Reward)
        {
            ItemIconManager.Instance.Instantiate(kv.Key, myRewardSlot)
                .SetBottomCount(kv.Value)
                .SetClickPopupInfoDialog();
        }

        // Both components must be on this object, or GetComponent yields null and the call throws.
        GetComponent<ConditionObj>().SetValue(achievementInfo.AchievementType == AchievementType.Main);
        GetComponent<ConditionColor>().SetValue(achievementInfo.AchievementType == AchievementType.Main);

        var state = achievementInfo.GetState(MeManager.MainPlayer);
        // Processing hides both, Completed shows only the button and Received shows only the mark;
        // other states leave them as they were.
        switch (state)
        {
            case AchievementState.Processing:
                myGetRewardBtn.gameObject.SetActive(false);
                myFinishObj.SetActive(false);
                break;
            case AchievementState.Completed:
                myGetRewardBtn.gameObject.SetActive(true);
                myFinishObj.SetActive(false);
                break;
            case AchievementState.Received:
                myGetRewardBtn.gameObject.SetActive(false);
                myFinishObj.SetActive(true);
                break;
        }
    }

    private void onGetRewardBtnClick()
    {
        OperPlayerGetAchievementReward.DoOperation(myAchievementInfo.Id, () => { myPanel.Refresh(); });
    }
}
