// 窗口名：Resources/UI 下窗口预制的名字，即窗口脚本的类名
public static class WindowName
{
    /// <summary>
    /// Each value is appended to WindowManager.PATH and loaded with Resources.Load, so
    /// AchievementPanel loads UI/AchievementPanel. The value, not the constant's name, must match
    /// the prefab. Popup also stores the value as the instance name and as PopupWindow.myName,
    /// which single-mode lookups compare against.
    /// </summary>
    public const string ACHIEVEMENT_PANEL = "AchievementPanel";
    public const string BAGUALU_PANEL = "BagualuPanel";
    /// <summary>
    /// The value loads the prefab named CharacterPanelController, not CharacterPanel.
    /// </summary>
    public const string CHARACTER_PANEL = "CharacterPanelController";
    public const string EQUIP_REFINE_CONFIRM_DIALOG = "EquipRefineConfirmDialog";
    public const string EQUIP_UPGRADE_CONFIRM_DIALOG = "EquipUpgradeConfirmDialog";
    public const string GACHA_PANEL = "GachaPanel";
    public const string ITEM_AWARD_DIALOG = "ItemAwardDialog";
    public const string ITEM_INFO_DIALOG = "ItemInfoDialog";
    public const string LEVEL_UP_CONFIRM_DIALOG = "LevelUpConfirmDialog";
    public const string MESSAGE_DIALOG = "MessageDialog";
    public const string MOP_UP_RESULT_PANEL = "MopUpResultPanel";
    public const string PICTURE_PANEL = "PicturePanel";
    public const string PLAYER_BAG_PANEL = "PlayerBagPanel";
    public const string PLAYER_HOME_EDITOR_PANEL = "PlayerHomeEditorPanel";
    public const string SKILL_MERGE_CONFIRM_DIALOG = "SkillMergeConfirmDialog";
    public const string SKILL_PANEL = "SkillPanel";
    public const string SKILL_RANK_UP_CONFIRM_DIALOG = "SkillRankUpConfirmDialog";
    public const string STAGE_DEMON_BATTLEFIELD_PANEL = "StageDemonBattlefieldPanel";
    public const string STAGE_INFO_PANEL = "StageInfoPanel";
    public const string STAGE_LIST_PANEL = "StageListPanel";
    public const string STAGE_SECRET_AREA_PANEL = "StageSecretAreaListPanel";
    public const string STAGE_STAGE_UI = "StageStageUI";
    public const string UPGRADE_CONFIRM_DIALOG = "UpgradeConfirmDialog";
    public const string WORLD_EXPLORE_BTN = "WorldExploreBtn";
}

// 主界面页签的序号（DefaultPopupWindowManager.SetDefMainPanel）
public static class MainTabs
{
    /// <summary>
    /// Index 1 is the slot of Windows that holds StageListPanel. The order of Windows must
    /// therefore stay in step with the tab numbers.
    /// </summary>
    public const int STAGE_PANEL = 1;

    // 各页签打开的窗口，按序号：角色、关卡、八卦炉、抽奖、成就、图鉴
    public static readonly string[] Windows = { WindowName.CHARACTER_PANEL, WindowName.STAGE_LIST_PANEL, WindowName.BAGUALU_PANEL,
        WindowName.GACHA_PANEL, WindowName.ACHIEVEMENT_PANEL, WindowName.PICTURE_PANEL };
}
