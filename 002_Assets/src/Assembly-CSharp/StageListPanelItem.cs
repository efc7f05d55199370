/*
 * A map button for one key-point main stage. It shows the stage name, is coloured by whether the
 * stage is playable, and opens the stage info popup when clicked unless the stage is locked.
 */
using UnityEngine;
using Common;
using UnityEngine.UI;

public class StageListPanelItem : PlayerUIBase
{
    public Text myText;
    public Button myBtn;

    StagePartInfoMain myPartInfo;

    void Awake()
    {
        // The button may be unassigned, so it is wired only when present.
        if (myBtn != null)
        {
            myBtn.onClick.AddListener(onBtnClick);
        }
    }

    void onBtnClick()
    {
        // Locked means uncleared with an uncleared prerequisite. Such clicks are ignored.
        if (MeManager.MainPlayer.GetStageCount(myPartInfo.Id) == 0 && myPartInfo.Info.PreStage > 0
    && MeManager.MainPlayer.GetStageCount(myPartInfo.Info.PreStage) == 0)
        {
            return;
        }
        WindowManager.Instance.Popup(WindowName.STAGE_INFO_PANEL).GetComponent<StageInfoPanel>()
            .Init(myPartInfo);
    }

    public void Init(StagePartInfoMain info)
    {
        myPartInfo = info;
        myText.text = Formula.GetStageName(info.Id);

        Refresh();
    }

    public void Refresh()
    {
        // ConditionColor gets false only for an uncleared stage whose prerequisite (PreStage > 0)
        // is uncleared. Cleared or unlocked stages get true.
        if (MeManager.MainPlayer.GetStageCount(myPartInfo.Info.Id) == 0)
        {
            if (myPartInfo.Info.PreStage > 0 && MeManager.MainPlayer.GetStageCount(myPartInfo.Info.PreStage) == 0)
            {
                GetComponent<ConditionColor>().SetValue(false);
            }
            else
            {
                GetComponent<ConditionColor>().SetValue(true);
            }
        }
        else
        {
            GetComponent<ConditionColor>().SetValue(true);
        }
    }
}
