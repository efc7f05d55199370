using System;
using Common;
using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>The bag, bagualu, gacha, level-up, achievement and jingjie jobs as a user types them into the UnityPlayer,
    /// against the server stand-in; a step of the server runs between the typed lines around it.</summary>
    [Collection("Network")]
    public class ItemUiTests : ServerTestBase
    {
        [Fact]
        public void EachJobFromTheScreenShowsItsResult()
        {
            const string Merge = "UIRoot/BagualuPanel/myMergePanel/", Character = "UIRoot/CharacterPanelController/";
            var achievement = AchievementManager.Instance.GetInfo(1);
            string[] screens = Play("item_ui",
                ToMap + "click MainPanel/myBagIcon/myBtn\nclick UIRoot/PlayerBagPanel/mySlot/PlayerBagPanelItem(Clone)[3]\nlist\n"
                + $"click UIRoot/PlayerBagPanel/myCloseBtn\nclick MainPanel/myBagualuTab\nclick {Merge}myCenterItem\nclick {Merge}myListPanel/mySlot/MergePanelMergeListItem(Clone)\n"
                + $"click {Merge}myDetailPanel/myMergeGo/myMergeBtn\nwait 0.5\nlist\nclick UIRoot/ItemAwardDialog/myCloseBtn\n"
                + "click MainPanel/myGachaTab\nclick UIRoot/GachaPanel/myTenBtn/myOpenBtn\nwait 0.5\nclick UIRoot/GachaPanel/mySkipBtn\nclick UIRoot/GachaPanel/myOneBtn/myOpenBtn\nlist\n"
                + "click UIRoot/MessageDialog/myOkBtn\nclick MainPanel/myGachaTab",
                (Action)(() => Give((Const.PlayerExpItemId, 1500), (121, 1))),
                "list\nclick UIRoot/LevelUpConfirmDialog/myCloseBtn",
                (Action)(() => Tasks.Progress(ServerAccount, "StageComplete", achievement.CompleteTimes)),
                "wait 0.2\nlist\nclick MainPanel/myAchievementTab\nclick UIRoot/AchievementPanel/myAchievementSlot/AchievementPanelItem(Clone)/myGetRewardBtn\nwait 0.5\nlist\n"
                + $"click MainPanel/myCharacterTab\nclick {Character}myCharacterPanel/myPropPanel/myUpgradeBtn\nclick {Character}myCharacterUpgradePanel/myJingjieUpBtn\nwait 0.5\nlist");
            Player player = ServerAccount.Player;

            Assert.Contains("UIRoot/PlayerBagPanel/myInfoPanel/myNameText \"强化石\"\n", screens[0]);
            Assert.Contains("/myGetSlot/ItemInfoDialogItem(Clone)/myTypeText \"关卡：山脚\"\n", screens[0]);
            Assert.Contains("UIRoot/ItemAwardDialog/myTitle \"合成成功\"\n", screens[1]);
            Assert.Contains("UIRoot/ItemAwardDialog/mySlot/ItemAwardIcon(Clone)/myNameText \"高级强化石\"\n", screens[1]);
            Assert.Equal(1, player.GetItemAmount(102)); // of 5 of the 10 强化石
            Assert.Equal(5, player.GetItemAmount(101));
            Assert.Contains("UIRoot/GachaPanel/myRewardSlot/ItemAwardIcon(Clone)[9]/myNameText", screens[2]);
            Assert.Contains("UIRoot/GachaPanel/myDiamondUI/myCountText \"0\"\n", screens[2]);
            Assert.Contains("UIRoot/MessageDialog/myText \"钻石不足\"\n", screens[2]);
            Assert.Contains("UIRoot/LevelUpConfirmDialog/myToLevelText \"5\"\n", screens[3]);
            Assert.Contains("MainPanel/myAchievementTab/myRedDotObj \"●\"\n", screens[4]);
            Assert.Contains("UIRoot/ItemAwardDialog/mySlot/ItemAwardIcon(Clone)/myNameText \"钻石\"\n", screens[5]);
            Assert.DoesNotContain("myRedDotObj", screens[5]);
            Assert.Equal(AchievementState.Received, achievement.GetState(player));
            Assert.Equal(achievement.Reward[Const.DiamonId], player.GetItemAmount(Const.DiamonId));
            Assert.Contains("UIRoot/UpgradeConfirmDialog/myToJingjieText \"引气\"\n", screens[6]);
            Assert.Contains("MainPanel/myLevelText/myText \"Lv.6\"\n", screens[6]);
            Assert.Equal(0, player.GetItemAmount(121));
            Assert.Equal(6, player.Tasks.Find(t => t.TaskClassId == 2).CompletedTimes); // the level achievement
        }
    }
}
