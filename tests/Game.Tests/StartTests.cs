/*
 * Runs the game twice under one device account using typed scripts, where each "list" command
 * yields one screen dump in order. The test checks the login screen, the map with its entities and
 * items, and each tab's window. It then checks that a second start reuses the same player.
 */
using System.Linq;
using Common;
using Xunit;

namespace Game.Tests
{
    /// <summary>The program from its first scene through login to the map, as a user runs it: the UnityPlayer's own
    /// loop and typed commands, against the server stand-in.</summary>
    [Collection("Network")]
    public class StartTests : ServerTestBase
    {
        /// <summary>
        /// Tab i is checked against MainTabs.Windows[i], so this array must keep the same order as
        /// that list.
        /// </summary>
        static readonly string[] Tabs = { "Character", "Stage", "Bagualu", "Gacha", "Achievement", "Picture" };

        [Fact]
        public void TheFirstSceneLeadsThroughLoginToTheMapWhoseTabsShowTheirWindows()
        {
            // Two fixed "list" commands plus one per tab give eight screens: 0 is login, 1 is the
            // map, and 2 to 7 are the six tabs in order.
            string[] screens = Play("start_device", "wait 0.5\nlist\nclick LoginPanel/myLoginBtn\nwait 1.5\nlist\n"
                + string.Concat(Tabs.Select(t => $"click MainPanel/my{t}Tab\nlist\n")));

            Assert.Contains("scene Login\nLoginPanel/myAccountText \"start_device\"\nLoginPanel/myLoginBtn [click]\n", screens[0]);
            Player player = ServerAccount.Player;
            long playerId = player.Id;
            Assert.Contains($"scene Map\nMainPanel/myNameText/myText \"{player.Name}\"\nMainPanel/myLevelText/myText \"Lv.1\"\n", screens[1]);
            Assert.All(Tabs, t => Assert.Contains($"MainPanel/my{t}Tab [click]\n", screens[1]));
            for (int i = 0; i < Tabs.Length; i++)
            {
                // After tab i is clicked, only its own window appears under UIRoot, and every
                // other window is absent.
                Assert.All(MainTabs.Windows, w => Assert.Equal(w == MainTabs.Windows[i], screens[2 + i].Contains("UIRoot/" + w + "/")));
            }
            // Play must leave both singletons cleared once the run ends.
            Assert.True(MySceneManager.Instance == null && WindowManager.Instance == null);
            // the home map of the pushes: the player's character and the home's three pieces of furniture
            Assert.Contains("MapRoot/myContainer/myEntitySlot/3001(Clone) at (0.0, 0.0, -2.0)\n", screens[1]);
            // The count goes by name prefix, so any entity whose name begins with 70 counts toward
            // the three.
            Assert.Equal(3, screens[1].Split('\n').Count(l => l.StartsWith("MapRoot/myContainer/myEntitySlot/70")));
            Assert.Equal(player.GetMapData(MapType.Home).MapId, MeManager.Instance.CurrentMap.Container.Id);
            Assert.Equal(1000, MeManager.MainPlayer.GetItemAmount(Const.MoneyId));
            Assert.NotNull(MeManager.MainPlayer.GetItemById(1001).GetParam<ItemParamEquip>());

            // A second start with the same account text must log into the same player without
            // adding a map.
            screens = Play("start_device", ToMap + "list");
            Assert.Equal(playerId, MeManager.Instance.PlayerId);
            Assert.Single(ServerAccount.Player.Maps);
            Assert.Contains($"MainPanel/myNameText/myText \"{player.Name}\"\n", screens[0]);
        }
    }
}
