using System;
using System.IO;
using Common;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>The client's own windows, buttons and settings, run on the Unity stand-in's frame loop.</summary>
    [Collection("Network")]
    public class ClientTests
    {
        /// <summary>The boot scene's objects, once per process: ConsoleInitProc (ConfigTests), GlobalColors, the sound manager and the UI root.</summary>
        static readonly Lazy<WindowManager> UIRoot = new Lazy<WindowManager>(() =>
        {
            Assert.Equal("", ConfigTests.BootErrors.Value);
            UnityEngine.Object.DontDestroyOnLoad(new GameObject("GlobalColors").AddComponent<GlobalColors>());
            UnityEngine.Object.DontDestroyOnLoad(UnityEngine.Object.Instantiate(Resources.Load<GameObject>("SoundManager")));
            UnityEngine.Object.DontDestroyOnLoad(new GameObject("UIRoot").AddComponent<WindowManager>());
            return WindowManager.Instance;
        });

        /// <summary>Runs the action with a player logged in; returns what it logged as an error.</summary>
        static string WithPlayer(Action<WindowManager> action)
        {
            WindowManager root = UIRoot.Value;
            MeManager.Instance.Player = new Player();
            AwardManager.Instance.MsgList.Clear(); // awards an earlier player left unshown
            try
            {
                return ConfigTests.Errors(() => action(root));
            }
            finally
            {
                MeManager.Instance.Player = null;
            }
        }

        [Fact]
        public void PopupOpensTheNamedPanelAndCloseClosesIt()
        {
            string errors = WithPlayer(root =>
            {
                int handlers = AwardManager.Instance.AwardHandlerList.Count;
                CSLeaker.Counts.TryGetValue(nameof(GachaPanel), out int started);

                GameObject window = root.Popup(WindowName.GACHA_PANEL);
                PlayerLoop.Tick(0.02f);
                GachaPanel panel = window.GetComponent<GachaPanel>();
                Assert.True(panel != null && window.activeInHierarchy);
                Assert.Same(root.transform, window.transform.parent);
                Assert.Equal(handlers + 1, AwardManager.Instance.AwardHandlerList.Count); // OnEnable
                Assert.Equal(started + 1, CSLeaker.Counts[nameof(GachaPanel)]);          // Start (PlayerUIBase)
                Assert.Equal(ChestManager.Instance.GetInfo(6000).ItemInfo.GetPrice(Const.DiamonId).ToString(), panel.myOneBtn.myCostText.text); // Start: Init
                EventSystem.current.Click(panel.mySkipBtn.gameObject);                     // the listener that Awake added
                Assert.False(panel.mySkipBtn.gameObject.activeSelf);

                root.Close(window);
                Assert.False(window.activeSelf);
                PlayerLoop.Tick(0.02f);
                Assert.True(panel == null);
                Assert.Equal(handlers, AwardManager.Instance.AwardHandlerList.Count);     // OnDisable
            });
            Assert.Equal("", errors);
        }

        [Fact]
        public void AClickOnAPanelButtonReachesItsHandler()
        {
            string errors = WithPlayer(root =>
            {
                StageInfoPanel panel = root.Popup(WindowName.STAGE_INFO_PANEL).GetComponent<StageInfoPanel>();
                PlayerLoop.Tick(0.02f);
                EventSystem.current.Click(panel.myMuAddBtn.gameObject);
                Assert.Equal("扫荡2次", panel.myMuCountText.text);
                root.Close(panel.gameObject);
                PlayerLoop.Tick(0.02f);
            });
            Assert.Equal("", errors);
        }

        [Fact]
        public void ASettingWrittenThroughSettingManagerReadsBackThroughPlayerPrefs()
        {
            SettingManagerRegister.Register();
            SettingManager.Instance.BattleSpeed = 1;
            Assert.Equal(1, PlayerPrefs.GetInt(SettingManager.BATTLE_SPEED));
            Assert.Equal(1, SettingManager.Instance.BattleSpeed);
        }
    }
}
