/*
 * Runs typed UnityPlayer scripts over the bag, bagualu, gacha, level-up, achievement and jingjie
 * jobs. Play takes a device and its steps. Strings are typed lines, and Action objects run on the
 * server between the lines around them. Checks read the listed screens in order, then the server's
 * player.
 */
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
        /// <summary>
        /// Object-path prefixes of the merge panel and the character window.
        /// </summary>
        const string Merge = "UIRoot/BagualuPanel/myMergePanel/", Character = "UIRoot/CharacterPanelController/";

        [Fact]
        public void AnItemInTheBagShowsItsInfoAndWhereToGetIt()
        {
            // Opens the bag, clicks the slot item suffixed [3] and lists its info panel.
            string[] screens = Play("item_ui_bag", ToMap + "click MainPanel/myBagIcon/myBtn\nclick UIRoot/PlayerBagPanel/mySlot/PlayerBagPanelItem(Clone)[3]\nlist");

            Assert.Contains("UIRoot/PlayerBagPanel/myInfoPanel/myNameText \"强化石\"\n", screens[0]);
            Assert.Contains("/myGetSlot/ItemInfoDialogItem(Clone)/myTypeText \"关卡：山脚\"\n", screens[0]);
        }

        [Fact]
        public void TheBagualuMergeShowsWhatItMade()
        {
            // Picks the center item, clicks the first merge-list entry, merges and waits 0.5 s
            // before listing.
            string[] screens = Play("item_ui_merge", ToMap + $"click MainPanel/myBagualuTab\nclick {Merge}myCenterItem\nclick {Merge}myListPanel/mySlot/MergePanelMergeListItem(Clone)\n"
                + $"click {Merge}myDetailPanel/myMergeGo/myMergeBtn\nwait 0.5\nlist");

            Assert.Contains("UIRoot/ItemAwardDialog/myTitle \"合成成功\"\n", screens[0]);
            Assert.Contains("UIRoot/ItemAwardDialog/mySlot/ItemAwardIcon(Clone)/myNameText \"高级强化石\"\n", screens[0]);
            Assert.Equal(1, ServerAccount.Player.GetItemAmount(102)); // of 5 of the 10 强化石
            // 10 stones less the 5 the merge took.
            Assert.Equal(5, ServerAccount.Player.GetItemAmount(101));
        }

        [Fact]
        public void TenPullsShowTheirRewardsAndAPullShortOfDiamondsIsRefused()
        {
            // The ten pulls spend the diamonds; after skipping the animation, a single pull shows
            // the refusal.
            string[] screens = Play("item_ui_gacha", ToMap + "click MainPanel/myGachaTab\nclick UIRoot/GachaPanel/myTenBtn/myOpenBtn\nwait 0.5\n"
                + "click UIRoot/GachaPanel/mySkipBtn\nclick UIRoot/GachaPanel/myOneBtn/myOpenBtn\nlist");

            // A reward icon suffixed [9] only appears when the ten pulls' rewards are all shown.
            Assert.Contains("UIRoot/GachaPanel/myRewardSlot/ItemAwardIcon(Clone)[9]/myNameText", screens[0]);
            Assert.Contains("UIRoot/GachaPanel/myDiamondUI/myCountText \"0\"\n", screens[0]);
            Assert.Contains("UIRoot/MessageDialog/myText \"钻石不足\"\n", screens[0]);
        }

        [Fact]
        public void ALevelUpShowsItsPopup()
        {
            // A lambda cannot convert to object, so the cast is needed for it to pass as a params
            // step; 1500 exp raises the player to level 5.
            string[] screens = Play("item_ui_level", ToMap, (Action)(() => Give((Const.PlayerExpItemId, 1500))), "list");

            Assert.Contains("UIRoot/LevelUpConfirmDialog/myToLevelText \"5\"\n", screens[0]);
        }

        [Fact]
        public void ACompletedAchievementShowsItsRedDotAndGivesItsReward()
        {
            var achievement = AchievementManager.Instance.GetInfo(1);
            int diamonds = 0;
            string[] screens = Play("item_ui_achievement", ToMap, (Action)(() =>
            {
                // Read on the server inside the step, just before the progress, so the last check
                // counts only the reward.
                diamonds = ServerAccount.Player.GetItemAmount(Const.DiamonId);
                // Completes the achievement on the server; the 0.2 s wait lets the red dot show
                // before the first list.
                Tasks.Progress(ServerAccount, "StageComplete", achievement.CompleteTimes);
            }), "wait 0.2\nlist\nclick MainPanel/myAchievementTab\nclick UIRoot/AchievementPanel/myAchievementSlot/AchievementPanelItem(Clone)/myGetRewardBtn\nwait 0.5\nlist\n"
                + "click MainPanel/myAchievementTab"); // closed: the panel stops listening to task updates on its close only
            Player player = ServerAccount.Player;

            Assert.Contains("MainPanel/myAchievementTab/myRedDotObj \"●\"\n", screens[0]);
            Assert.Contains("UIRoot/ItemAwardDialog/mySlot/ItemAwardIcon(Clone)/myNameText \"钻石\"\n", screens[1]);
            // Taking the reward clears the red dot from the second screen.
            Assert.DoesNotContain("myRedDotObj", screens[1]);
            Assert.Equal(AchievementState.Received, achievement.GetState(player));
            Assert.Equal(diamonds + achievement.Reward[Const.DiamonId], player.GetItemAmount(Const.DiamonId));
        }

        [Fact]
        public void TheJingjieUpgradeTakesItsPillAndRaisesTheLevel()
        {
            // 1500 exp and one pill 121 cover the upgrade to 引气; the checks expect Lv.6
            // afterwards.
            string[] screens = Play("item_ui_jingjie", ToMap, (Action)(() => Give((Const.PlayerExpItemId, 1500), (121, 1))),
                $"click MainPanel/myCharacterTab\nclick {Character}myCharacterPanel/myPropPanel/myUpgradeBtn\nclick {Character}myCharacterUpgradePanel/myJingjieUpBtn\nwait 0.5\nlist");
            Player player = ServerAccount.Player;

            Assert.Contains("UIRoot/UpgradeConfirmDialog/myToJingjieText \"引气\"\n", screens[0]);
            Assert.Contains("MainPanel/myLevelText/myText \"Lv.6\"\n", screens[0]);
            Assert.Equal(0, player.GetItemAmount(121));
            // Task class 2's completed times follow the player's level, 6 here.
            Assert.Equal(6, player.Tasks.Find(t => t.TaskClassId == 2).CompletedTimes); // the level achievement
        }
    }
}
