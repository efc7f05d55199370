using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Common;
using GodNetClient;
using Xunit;

namespace Game.Tests
{
    /// <summary>The client's boot over the shipped config data (002_Assets/src/Assets/Resources/Config).</summary>
    public class ConfigTests
    {
        /// <summary>Errors logged while booting; the boot runs once per process (the managers are singletons).</summary>
        static readonly Lazy<List<string>> BootErrors = new Lazy<List<string>>(Boot);

        static string ResourcesDir()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Game.sln")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "002_Assets", "src", "Assets", "Resources");
        }

        /// <summary>As Resources.Load does in play mode: the path without its extension names exactly one file.</summary>
        static string Find(string fileName)
        {
            var stem = Path.Combine(ResourcesDir(), fileName.Replace(Path.GetExtension(fileName), ""));
            var found = Directory.GetFiles(Path.GetDirectoryName(stem), Path.GetFileName(stem) + ".*");
            return found.Length == 1 ? found[0] : null;
        }

        static List<string> Boot()
        {
            var errors = new List<string>();
            JsonUtils.Init();
            NetMessageRegister.Instance.SetupSerializer(new GFrameCore.NetMessageSerializer(new AutoMPG.RootSerializer()));
            // as ClientResouceRegister registers it in play mode
            ResourceUtils.Register(
                f => Find(f) == null ? null : File.ReadAllText(Find(f)),
                f => Find(f) == null ? null : File.ReadAllText(Find(f)).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries),
                f => Find(f) == null ? null : new MemoryStream(File.ReadAllBytes(Find(f))));
            LogUtils.RegisterLogger(m => { }, m => { }, m => { }, m => errors.Add(m.ToString()), (m, e) => errors.Add(m + " " + e));
            try
            {
                // the order of ConsoleInitProc.Awake, less the managers that live only in 002_Assets
                TimeManager.Instance.Init();
                LanguageManager.Instance.Init();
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
            }
            catch (Exception e)
            {
                errors.Add(e.ToString());
            }
            return errors;
        }

        [Fact]
        public void BootInitsEveryManagerWithoutError()
        {
            Assert.Empty(BootErrors.Value);
            Assert.Equal(1, VersionManager.Instance.FirstMainVersion);
            Assert.NotNull(ItemManager.Instance.GetInfo(Const.GanwuId));
            Assert.NotNull(ChestManager.Instance.GetInfo(6000));
            Assert.NotNull(LineNavigationManager.Instance.GetMesh(100));
        }

        [Fact]
        public void EachNamedContainerInstantiatesAndBindsItsInfos()
        {
            var errors = BootErrors.Value;
            Assert.Empty(errors);
            var ids = new SortedSet<int> { Const.GetMapDefClassId(MapType.Home), Const.GetMapDefClassId(MapType.World) };
            foreach (var stage in StageManager.Instance.GetAllInfo().Values)
            {
                ids.Add(stage.GameId);
            }
            foreach (var id in ids)
            {
                var info = ContainerManager.Instance.GetInfo(id);
                Assert.True(info != null, "no container " + id);
                var container = new EcContainer { ClassId = id, Id = id };
                var classIds = new List<int> { info.RootEntityClassId };
                classIds.AddRange(info.Entitys);
                // placed instances name the entity they spawn
                classIds.AddRange(info.Entitys.Select(c => EntityManager.Instance.GetPrefab<LoEntityComponent>(c).Info.ClassId));
                foreach (var classId in classIds)
                {
                    var entity = EntityManager.Instance.InstantiateEntity(classId);
                    Assert.True(entity != null, "no entity " + classId + " in container " + id);
                    entity.Id = container.EntityDict.Count == 0 ? Const.RootEntityId : container.EntityDict.Count + 1;
                    container.AddEntity(entity);
                }
                container.BindInfos();
                Assert.Equal(id, container.Info.ClassId);
                foreach (var entity in container.EntityDict.Values)
                {
                    foreach (var component in entity.ComponentList)
                    {
                        // a component that has an info class gets it bound, typed as its Info property reads it
                        var infoType = typeof(EcComponent).Assembly.GetType(component.GetType().FullName + "Info");
                        var infoProp = component.GetType().GetProperties().FirstOrDefault(p => p.Name == "Info");
                        if (infoType != null && infoProp != null)
                        {
                            Assert.True(infoProp.GetValue(component) != null, component.GetType().Name + " of entity " + entity.ClassId + " has no Info");
                        }
                    }
                }
                // awake and start every component on its info
                container.Start();
                Assert.Empty(errors);
            }
        }
    }
}
