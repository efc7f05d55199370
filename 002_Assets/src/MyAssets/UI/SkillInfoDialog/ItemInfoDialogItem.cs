/*
 * One row in the item info dialog's list of item sources. Init stores the source type, its
 * parameter and the owning dialog, sets the label and decides whether the jump button is shown and
 * clickable. The click handler later switches on the same stored type to open the matching window.
 * The parameter's meaning depends on the type: an int stage id for Stage, an ElementType for
 * StageSecretArea, and unused for ItemMerge and Gacha. The listener is attached once in Awake, so
 * Init only changes state.
 */
using Common;
using UnityEngine.UI;

public class ItemInfoDialogItem : UIBase
{
    public Text myTypeText;
    public Button mySwitchToBtn;
    public UnityEngine.GameObject mySwitchToGo;

    /// <summary>
    /// This field shares its name with its enum type; Init stores it and the click handler reads
    /// it.
    /// </summary>
    ItemGetType ItemGetType;

    ItemInfoDialog myItemInfoDialog;
    object myParam;

    void Awake()
    {
        mySwitchToBtn.onClick.AddListener(onSwitchToBtnClick);
    }

    void onSwitchToBtnClick()
    {
        switch (ItemGetType)
        {
            case ItemGetType.ItemMerge:
                // The merge window is opened with the owning dialog's current item id as its
                // argument.
                WindowSwitchManager.Instance.Popup(WindowName.BAGUALU_PANEL, myItemInfoDialog.myItemId);
                break;
            case ItemGetType.Stage:
                // myParam is unboxed as int, so Stage entries must carry a boxed int stage id.
                var stageId = (int)myParam;
                var stageInfo = StageManager.Instance.GetInfo(stageId);
                // This repeats the unlock rule from Init: a prerequisite stage (PreStage above 0)
                // needs a nonzero stage count, otherwise a localized locked message appears and
                // nothing opens.
                if (stageInfo.PreStage > 0 && MeManager.MainPlayer.GetStageCount(stageInfo.PreStage) == 0)
                {
                    BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("ItemInfoDialog.StageLocked"));
                    return;
                }
                // Main stages open the stage info panel through WindowManager, demon battlefield
                // stages go through WindowSwitchManager with a return button, and other stage
                // types are only logged.
                switch (stageInfo.Type)
                {
                    case StageType.Main:
                        WindowManager.Instance.Popup(WindowName.STAGE_INFO_PANEL).GetComponent<StageInfoPanel>().Init(stageInfo.PartInfo as StagePartInfoMain, 0);
                        break;
                    case StageType.DemonBattlefield:
                        WindowSwitchManager.Instance.Popup(WindowName.STAGE_DEMON_BATTLEFIELD_PANEL, new StagePanelSwitchData() { StageId = stageId, ShowReturn = true });
                        break;
                    default:
                        LogUtils.Error($"unsopport type:{stageInfo.Type}");
                        break;
                }
                break;
            case ItemGetType.StageSecretArea:
                // For secret area entries the parameter is cast to ElementType.
                WindowSwitchManager.Instance.Popup(WindowName.STAGE_SECRET_AREA_PANEL, new StageSecretAreaPanelSwitchData() { ElementType = (ElementType)myParam, ShowReturn = true });
                break;
            case ItemGetType.Gacha:
                WindowSwitchManager.Instance.Popup(WindowName.GACHA_PANEL, true);
                break;
            default:
                break;
        }
    }

    public void Init(ItemGetType type, object param, ItemInfoDialog itemInfoDialog)
    {
        myItemInfoDialog = itemInfoDialog;
        myParam = param;
        ItemGetType = type;

        // ItemMerge and Gacha use the localized enum name as the label, Stage formats that name
        // with the stage name, and StageSecretArea uses a title key per parameter. Other types
        // hide the jump object and disable the button without touching the label.
        switch (type)
        {
            case ItemGetType.ItemMerge:
                myTypeText.text = LanguageManager.Instance.GetEnumName(type);
                mySwitchToBtn.interactable = true;
                mySwitchToGo.SetActive(true);
                break;
            case ItemGetType.Stage:
                var stageName = Formula.GetStageName((int)param);
                myTypeText.text = string.Format(LanguageManager.Instance.GetEnumName(type), stageName);

                var stageInfo = StageManager.Instance.GetInfo((int)param);
                // The row is switchable when there is no prerequisite (PreStage 0) or the player's
                // count on the prerequisite is above zero.
                var switchable = stageInfo.PreStage == 0 || MeManager.MainPlayer.GetStageCount(stageInfo.PreStage) > 0;
                mySwitchToBtn.interactable = switchable;
                mySwitchToGo.SetActive(true);
                break;
            case ItemGetType.StageSecretArea:
                // For an enum parameter, ToString gives its name, so the key ends in that
                // element's name.
                myTypeText.text = LanguageManager.Instance.GetText("StageSecretAreaListPanel.title_" + param.ToString());
                // The button stays disabled while the secret area function is limited for the main
                // player.
                bool secretLimit = FunctionLimitManager.Instance.IsLimit(MeManager.MainPlayer, FunctionType.SecretArea);
                mySwitchToBtn.interactable = !secretLimit;
                mySwitchToGo.SetActive(true);
                break;
            case ItemGetType.Gacha:
                myTypeText.text = LanguageManager.Instance.GetEnumName(type);
                mySwitchToBtn.interactable = true;
                mySwitchToGo.SetActive(true);
                break;
            default:
                mySwitchToBtn.interactable = false;
                mySwitchToGo.SetActive(false);
                break;
        }
    }
}
