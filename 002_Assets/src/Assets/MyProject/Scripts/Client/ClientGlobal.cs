/*
 * Runs once when the startup object awakes and brings up the client's shared services in a fixed
 * order: frame-rate and sleep settings, JSON setup and the network message serializer, then the
 * resource, logging and settings hooks, and finally each singleton manager's Init, most followed
 * by a log line. The hooks are installed before any Init call, so any loading, logging or setting
 * access those managers do through ResourceUtils, LogUtils or SettingManager already has a
 * platform handler. Everything runs synchronously inside Awake, so an Init that throws stops every
 * call after it.
 */
using Common;
using GodNetClient;
using UnityEngine;

public class ConsoleInitProc : MonoBehaviour
{
    public void Awake()
    {
        // Caps the requested render rate at 60 frames per second.
        Application.targetFrameRate = 60;

        // Stops the screen from dimming or locking while the game is open, even with no touch
        // input.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        JsonUtils.Init();
        // The network layer gets its serializer here, a NetMessageSerializer wrapping
        // RootSerializer, before any manager starts.
        NetMessageRegister.Instance.SetupSerializer(new GFrameCore.NetMessageSerializer(new AutoMPG.RootSerializer()));

        //----------------需要前置的 Manager 部分----------------
        ClientResouceRegister.Register();
        // From here on LogUtils output lands in the Unity console; no handler is installed by this
        // code before this line.
        LogUtilsRegister.Register();
        // Setting reads and writes go to PlayerPrefs after this call.
        SettingManagerRegister.Register();

        //----------------下面是 Manager 初始化过程----------------

        //时间的 Manager 最先初始化
        TimeManager.Instance.Init();
        LogUtils.Info("TimeManager Inited");

        //客户端特有的 Manager ，先来一波吧
        LanguageManager.Instance.Init();
        LogUtils.Info("LanguageManager Inited");

        VersionManager.Instance.Init();
        LogUtils.Info("VersionManager Inited");

        //基础配表的一大坨
        StateMutexManager.Instance.Init();
        LogUtils.Info("StateMutexManager Inited");

        LevelExpManager.Instance.Init();
        LogUtils.Info("LevelExpManager Inited");

        LevelPropManager.Instance.Init();
        LogUtils.Info("LevelPropManager Inited");

        ProfessionManager.Instance.Init();
        LogUtils.Info("PlayerManager Inited");

        // TimeLimitManager has no log line of its own; the message after ItemManager follows both
        // calls.
        TimeLimitManager.Instance.Init();
        ItemManager.Instance.Init();
        LogUtils.Info("ItemManager Inited");

        EquipManager.Instance.Init();
        LogUtils.Info("EquipManager Inited");

        EquipLevelUpManager.Instance.Init();
        LogUtils.Info("EquipLevelUpManager Inited");

        EquipUpgradeManager.Instance.Init();
        LogUtils.Info("EquipUpgradeManager Inited");

        EquipRefineManager.Instance.Init();
        LogUtils.Info("EquipRefineManager Inited");

        SkillManager.Instance.Init();
        LogUtils.Info("SkillManager Inited");

        SkillRankManager.Instance.Init();
        LogUtils.Info("SkillRankManager Inited");

        ContainerManager.Instance.Init();
        LogUtils.Info("ContainerManager Inited");

        EntityManager.Instance.Init();
        LogUtils.Info("EntityManager Inited");

        HomeFurnitureManager.Instance.Init();
        LogUtils.Info("HomeFurnitureManager Inited");

        ComponentTypeManager.Instance.Init();
        LogUtils.Info("ComponentTypeManager Inited");

        MyComponentTypeManager.Instance.Init();
        LogUtils.Info("MyComonentTypeManager Inited");

        RewardConfigManager.Instance.Init();
        LogUtils.Info("RewardConfigManager Inited");

        RewardRuleManager.Instance.Init();
        LogUtils.Info("RewardRuleManager Inited");

        RandomRewardManager.Instance.Init();
        LogUtils.Info("RandomRewardManager Inited");

        StageMonsterManager.Instance.Init();
        LogUtils.Info("StageMonsterManager Inited");

        StageManager.Instance.Init();
        LogUtils.Info("StageManager Inited");

        StageMainManager.Instance.Init();
        LogUtils.Info("StageMainManager Inited");

        StageSecretAreaManager.Instance.Init();
        LogUtils.Info("StageSecretAreaManager Inited");

        StageDemonBattlefieldManager.Instance.Init();
        LogUtils.Info("StageDemonBattlefieldManager Inited");

        PlayerJingjieManager.Instance.Init();
        LogUtils.Info("PlayerJingjieManager Inited");

        LineNavigationManager.Instance.Init();
        LogUtils.Info("LineNavigationManager Inited");

        ItemMergeManager.Instance.Init();
        ItemSplitManager.Instance.Init();
        LogUtils.Info("ItemMergeManager Inited");

        PictureStageManager.Instance.Init();
        LogUtils.Info("PictureStageManager Inited");

        PropCfgManager.Instance.Init();
        LogUtils.Info("PropCfgManager Inited");

        FunctionLimitManager.Instance.Init();
        LogUtils.Info("FunctionLimitManager Inited");

        ItemGetManager.Instance.Init();
        LogUtils.Info("ItemGetManager Inited");

        ChestManager.Instance.Init();
        LogUtils.Info("ChestManager Inited");

        TaskManager.Instance.Init();
        LogUtils.Info("TaskManager Inited");

        AchievementManager.Instance.Init();
        LogUtils.Info("AchievementManager Inited");

        //----------------Done----------------
    }
}
