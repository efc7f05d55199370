using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The client's boot over the shipped config data (002_Assets/src/Assets/Resources/Config), on the Unity stand-in.</summary>
    public class ConfigTests
    {
        /// <summary>What the boot scene's ConsoleInitProc.Awake logged as errors while it inited every manager over
        /// the shipped configs; once per process (the managers are singletons).</summary>
        internal static readonly Lazy<string> BootErrors = new Lazy<string>(() => Errors(() =>
        {
            PlayerLoop.Tick(0.02f); // play mode: ClientResouceRegister reads through Resources
            UnityEngine.Object.DontDestroyOnLoad(new GameObject("Console").AddComponent<ConsoleInitProc>());
        }));

        /// <summary>Runs the action; returns what it logged as an error (LogUtilsRegister and Debug write errors there).</summary>
        internal static string Errors(Action action)
        {
            // The previous writer is kept so it can be put back; whatever the action logs as an
            // error lands in the StringWriter.
            TextWriter console = Console.Error;
            StringWriter errors = new StringWriter();
            Console.SetError(errors);
            try
            {
                action();
            }
            finally
            {
                // This runs in finally so that a throwing action does not leave Console.Error
                // redirected for every test after it.
                Console.SetError(console);
            }
            // An empty string means the action logged no error.
            return errors.ToString();
        }

        [Fact]
        public void BootInitsEveryManagerWithoutError()
        {
            // Reading Value runs the boot once, in whichever test gets here first; the lookups
            // below rely on the managers it inited.
            Assert.Equal("", BootErrors.Value);
            Assert.Equal(1, VersionManager.Instance.FirstMainVersion);
            Assert.NotNull(ItemManager.Instance.GetInfo(Const.GanwuId));
            Assert.NotNull(ChestManager.Instance.GetInfo(6000));
            Assert.NotNull(LineNavigationManager.Instance.GetMesh(100));
        }

        [Fact]
        public void EachNamedContainerInstantiatesAndBindsItsInfos()
        {
            Assert.Equal("", BootErrors.Value);
            // The set drops ids that the home or world map shares with a stage's GameId, and it
            // keeps the order stable so a failing id shows up the same way on every run.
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
                // The root class goes first because the Id rule below gives the first entity
                // Const.RootEntityId.
                var classIds = new List<int> { info.RootEntityClassId };
                classIds.AddRange(info.Entitys);
                // placed instances name the entity they spawn
                classIds.AddRange(info.Entitys.Select(c => EntityManager.Instance.GetPrefab<LoEntityComponent>(c).Info.ClassId));
                foreach (var classId in classIds)
                {
                    var entity = EntityManager.Instance.InstantiateEntity(classId);
                    Assert.True(entity != null, "no entity " + classId + " in container " + id);
                    // The root gets Const.RootEntityId and every later entity gets Count + 1, so
                    // the second entity is 2, the third is 3, and so on.
                    entity.Id = container.EntityDict.Count == 0 ? Const.RootEntityId : container.EntityDict.Count + 1;
                    container.AddEntity(entity);
                }
                // Infos are bound only after every entity is in the container.
                container.BindInfos();
                Assert.Equal(id, container.Info.ClassId);
                foreach (var entity in container.EntityDict.Values)
                {
                    foreach (var component in entity.ComponentList)
                    {
                        // a component that has an info class gets it bound, typed as its Info property reads it
                        var infoType = typeof(EcComponent).Assembly.GetType(component.GetType().FullName + "Info");
                        // This matches by name with FirstOrDefault, which never throws when a
                        // derived type declares its own Info, unlike GetProperty("Info").
                        var infoProp = component.GetType().GetProperties().FirstOrDefault(p => p.Name == "Info");
                        if (infoType != null && infoProp != null)
                        {
                            Assert.True(infoProp.GetValue(component) != null, component.GetType().Name + " of entity " + entity.ClassId + " has no Info");
                        }
                    }
                }
                // awake and start every component on its info
                Assert.Equal("", Errors(container.Start));
            }
        }
    }
}
