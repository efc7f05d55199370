using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The bag, bagualu, gacha, level-up, achievement and jingjie jobs as a user types them into the UnityPlayer,
    /// against the server stand-in; a step of the server runs between the typed lines around it.</summary>
    [Collection("Network")]
    public class ItemUiTests : ServerTestBase
    {
        internal class Lines : TextReader
        {
            readonly IEnumerator<string> myLines;

            public Lines(IEnumerable<string> lines)
            {
                myLines = lines.GetEnumerator();
            }

            public override string ReadLine() => myLines.MoveNext() ? myLines.Current : null;
        }

        internal static IEnumerable<string> Step(Action server)
        {
            server();
            yield break;
        }

        [Fact]
        public void EachJobFromTheScreenShowsItsResult()
        {
            SystemInfo.deviceUniqueIdentifier = "item_ui";
            LogUtilsRegister.Register();
            const string Merge = "UIRoot/BagualuPanel/myMergePanel/";
            const string Character = "UIRoot/CharacterPanelController/";
            object[] steps =
            {
                "wait 0.5\nclick LoginPanel/myLoginBtn\nwait 1.5\nclick MainPanel/myBagIcon/myBtn\nclick UIRoot/PlayerBagPanel/mySlot/PlayerBagPanelItem(Clone)[3]\nlist\n"
                + $"click UIRoot/PlayerBagPanel/myCloseBtn\nclick MainPanel/myBagualuTab\nclick {Merge}myCenterItem\nclick {Merge}myListPanel/mySlot/MergePanelMergeListItem(Clone)\n"
                + $"click {Merge}myDetailPanel/myMergeGo/myMergeBtn\nwait 0.5\nlist\nclick UIRoot/ItemAwardDialog/myCloseBtn\n"
                + "click MainPanel/myGachaTab\nclick UIRoot/GachaPanel/myOneBtn/myOpenBtn\nwait 0.5\nclick UIRoot/GachaPanel/myTenBtn/myOpenBtn\nlist\n"
                + "click UIRoot/MessageDialog/myOkBtn\nclick MainPanel/myGachaTab",
                (Action)(() => Give((Const.PlayerExpItemId, 1000), (121, 1))),
                "list\nclick UIRoot/LevelUpConfirmDialog/myCloseBtn",
                (Action)(() => Tasks.Progress(ServerAccount, "StageComplete", 1)),
                "wait 0.2\nlist\nclick MainPanel/myAchievementTab\nclick UIRoot/AchievementPanel/myAchievementSlot/AchievementPanelItem(Clone)/myGetRewardBtn\nwait 0.5\nlist\n"
                + $"click MainPanel/myCharacterTab\nclick {Character}myCharacterPanel/myPropPanel/myUpgradeBtn\nclick {Character}myCharacterUpgradePanel/myJingjieUpBtn\nwait 0.5\nlist\nquit",
            };
            StringWriter output = new StringWriter();
            string log = ConfigTests.Errors(() => new UnityPlayer.Player().Run(new Lines(steps.SelectMany(s => s is Action a ? Step(a) : ((string)s).Split('\n'))), output));
            string[] screens = output.ToString().Split("> ").Where(b => b.StartsWith("list")).ToArray();

            Assert.Equal("", string.Join("\n", log.Split('\n').Where(l => l.StartsWith("Error:") || l.StartsWith("Exception:"))));
            Assert.Contains("UIRoot/PlayerBagPanel/myInfoPanel/myNameText \"强化石\"\n", screens[0]);
            Assert.Contains("/myGetSlot/ItemInfoDialogItem(Clone)/myTypeText \"关卡：山脚\"\n", screens[0]);
            Assert.Contains("UIRoot/ItemAwardDialog/myTitle \"合成成功\"\n", screens[1]);
            Assert.Contains("UIRoot/ItemAwardDialog/mySlot/ItemAwardIcon(Clone)/myNameText \"高级强化石\"\n", screens[1]);
            Assert.Contains("UIRoot/GachaPanel/myRewardSlot/ItemAwardIcon(Clone)/myNameText", screens[2]);
            Assert.Contains("UIRoot/GachaPanel/myDiamondUI/myCountText \"900\"\n", screens[2]);
            Assert.Contains("UIRoot/MessageDialog/myText \"钻石不足\"\n", screens[2]);
            Assert.Contains("UIRoot/LevelUpConfirmDialog/myToLevelText \"5\"\n", screens[3]);
            Assert.Contains("MainPanel/myAchievementTab/myRedDotObj \"●\"\n", screens[4]);
            Assert.Contains("UIRoot/ItemAwardDialog/mySlot/ItemAwardIcon(Clone)/myNameText \"钻石\"\n", screens[5]);
            Assert.DoesNotContain("myRedDotObj", screens[5]);
            Assert.Contains("UIRoot/UpgradeConfirmDialog/myToJingjieText \"引气\"\n", screens[6]);
        }
    }
}
