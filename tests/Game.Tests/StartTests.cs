using System.IO;
using System.Linq;
using Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The program from its first scene through login to the map, as a user runs it: the UnityPlayer's own
    /// loop and typed commands, against the server stand-in.</summary>
    [Collection("Network")]
    public class StartTests : ServerTestBase
    {
        static readonly string[] Tabs = { "Character", "Stage", "Bagualu", "Gacha", "Achievement", "Picture" };

        /// <summary>The screen lists and errors of one run of the player; the process's boot stands for the Splash scene's.</summary>
        string[] Play(string commands, out string errors)
        {
            LogUtilsRegister.Register();
            StringWriter output = new StringWriter();
            errors = ConfigTests.Errors(() => new UnityPlayer.Player().Run(new StringReader(commands), output));
            return output.ToString().Split("> ").Where(b => b.StartsWith("list")).ToArray();
        }

        [Fact]
        public void TheFirstSceneLeadsThroughLoginToTheMapWhoseTabsShowTheirWindows()
        {
            SystemInfo.deviceUniqueIdentifier = "start_device";
            string[] screens = Play("wait 0.5\nlist\nclick LoginPanel/myLoginBtn\nwait 1.5\nlist\n"
                + string.Concat(Tabs.Select(t => $"click MainPanel/my{t}Tab\nlist\n")) + "quit\n", out string errors);

            Assert.Equal("", errors);
            Assert.Contains("scene Login\nLoginPanel/myAccountText \"start_device\"\nLoginPanel/myLoginBtn [click]\n", screens[0]);
            Player player = ServerAccount.Player;
            long playerId = player.Id;
            Assert.Contains($"scene Map\nMainPanel/myNameText/myText \"{player.Name}\"\nMainPanel/myLevelText/myText \"Lv.1\"\n", screens[1]);
            Assert.All(Tabs, t => Assert.Contains($"MainPanel/my{t}Tab [click]\n", screens[1]));
            for (int i = 0; i < Tabs.Length; i++)
            {
                Assert.All(MainTabs.Windows, w => Assert.Equal(w == MainTabs.Windows[i], screens[2 + i].Contains("UIRoot/" + w + "/")));
            }
            Assert.True(MySceneManager.Instance == null && WindowManager.Instance == null);

            screens = Play("wait 0.5\nclick LoginPanel/myLoginBtn\nwait 1.5\nlist\nquit\n", out errors);
            Assert.Equal("", errors);
            Assert.Equal(playerId, MeManager.Instance.PlayerId);
            Assert.Contains($"MainPanel/myNameText/myText \"{player.Name}\"\n", screens[0]);
        }
    }
}
