// Stand-in for the game's server: its boot. It loads the client's own config data
// (002_Assets/src/Assets/Resources/Config) into the managers of 001_Common, in the order of the
// client's ConsoleInitProc, less the client-only ones (LanguageManager; MyComponentTypeManager of 002).
// Left out: the real server's own data store and config service.
using System;
using System.IO;
using Common;
using GodNetClient;

namespace GameServer
{
    public static class ServerBoot
    {
        /// <summary>Resources 目录：从程序所在目录向上找 002_Assets/src/Assets/Resources</summary>
        public static string FindResources()
        {
            DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null)
            {
                string path = Path.Combine(dir.FullName, "002_Assets", "src", "Assets", "Resources");
                if (Directory.Exists(path))
                {
                    return path;
                }
                dir = dir.Parent;
            }
            throw new DirectoryNotFoundException("002_Assets/src/Assets/Resources not found above " + AppContext.BaseDirectory);
        }

        /// <summary>注册序列化与资源读取（路径相对 resourcesDir），再初始化各配置 Manager；一个进程只做一次</summary>
        public static void Init(string resourcesDir)
        {
            JsonUtils.Init();
            NetMessageRegister.Instance.SetupSerializer(new GFrameCore.NetMessageSerializer(new AutoMPG.RootSerializer()));
            ResourceUtils.Register(
                fileName => File.Exists(Path.Combine(resourcesDir, fileName)) ? File.ReadAllText(Path.Combine(resourcesDir, fileName)) : null,
                fileName => File.Exists(Path.Combine(resourcesDir, fileName)) ? File.ReadAllLines(Path.Combine(resourcesDir, fileName)) : null,
                fileName => File.Exists(Path.Combine(resourcesDir, fileName)) ? File.OpenRead(Path.Combine(resourcesDir, fileName)) : null);

            TimeManager.Instance.Init();
            VersionManager.Instance.Init();
            StateMutexManager.Instance.Init();
            LevelExpManager.Instance.Init();
            LevelPropManager.Instance.Init();
            ProfessionManager.Instance.Init();
            TimeLimitManager.Instance.Init();
            ItemManager.Instance.Init();
            EquipManager.Instance.Init();
            EquipLevelUpManager.Instance.Init();
            EquipUpgradeManager.Instance.Init();
            EquipRefineManager.Instance.Init();
            SkillManager.Instance.Init();
            SkillRankManager.Instance.Init();
            ContainerManager.Instance.Init();
            EntityManager.Instance.Init();
            HomeFurnitureManager.Instance.Init();
            ComponentTypeManager.Instance.Init();
            RewardConfigManager.Instance.Init();
            RewardRuleManager.Instance.Init();
            RandomRewardManager.Instance.Init();
            StageMonsterManager.Instance.Init();
            StageManager.Instance.Init();
            StageMainManager.Instance.Init();
            StageSecretAreaManager.Instance.Init();
            StageDemonBattlefieldManager.Instance.Init();
            PlayerJingjieManager.Instance.Init();
            LineNavigationManager.Instance.Init();
            ItemMergeManager.Instance.Init();
            ItemSplitManager.Instance.Init();
            PictureStageManager.Instance.Init();
            PropCfgManager.Instance.Init();
            FunctionLimitManager.Instance.Init();
            ItemGetManager.Instance.Init();
            ChestManager.Instance.Init();
            TaskManager.Instance.Init();
            AchievementManager.Instance.Init();
            LogUtils.Info("GameServer configs loaded from " + resourcesDir);
        }
    }
}
