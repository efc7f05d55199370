/*
 * Plays the stage list through the UnityPlayer with typed lines, then checks the printed screens
 * and the server's account. Stages opens the stage tab after login, Battle starts the selected
 * stage, FastForward skips to the end, and Win and Lose are the end panels' path prefixes. Each
 * test uses its own device, so each one starts from a fresh account.
 */
using System.Linq;
using Common;
using Xunit;

namespace Game.Tests
{
    /// <summary>The stage jobs as a user types them in the UnityPlayer, against the stand-in.</summary>
    [Collection("Network")]
    public class StageUiTests : ServerTestBase
    {
        const string Stages = ToMap + "click MainPanel/myStageTab\n", Battle = "click UIRoot/StageListPanel/myBattleBtn\nwait 1\n",
            FastForward = "click GameFastforwardBtn/myBtn\nwait 1.5\n", Win = "GameEndUI/GameAwardPanel(Clone)/", Lose = "GameEndUI/GameLosePanel(Clone)/";

        [Fact]
        public void ALockedStageOpensNothing()
        {
            // Clicking the locked item must open neither panel and leave the count of stage 102 at
            // 0.
            string[] screens = Play("stage_ui_locked", Stages + "click UIRoot/StageListPanel/StageListPanelChapter(Clone)/StageListPanelItem(Clone)[1]/myBtn\nlist");

            Assert.Contains("/StageListPanelItem(Clone)[1]/myText \"山腰\"\n", screens[0]);
            Assert.DoesNotContain("UIRoot/StageInfoPanel", screens[0]);
            Assert.DoesNotContain("UIRoot/MessageDialog", screens[0]); // greyed only, as its ConditionColor shows
            Assert.Equal(0, ServerAccount.Player.GetStageCount(102));
        }

        [Fact]
        public void AWinShowsItsAwards()
        {
            // the awards play out one by one after the result
            string[] screens = Play("stage_ui_win", Stages + Battle + "list\n" + FastForward + "wait 1.5\nlist");
            Player player = ServerAccount.Player;

            Assert.Contains("/3500(Clone) at cell 5,2 HP ", screens[0]); // the turns play in time
            Assert.DoesNotContain("GameEndUI", screens[0]);
            Assert.Contains($"{Win}myLevelText \"Lv.1/5\"\n", screens[1]);
            Assert.Contains($"{Win}myExpText \"+60\"\n", screens[1]);
            Assert.Contains($"{Win}myMoneyText \"+100\"\n", screens[1]);
            Assert.Contains("/myNameText \"七彩石\"\n", screens[1]); // with the drops, in the award slot
            Assert.Equal(1, player.GetStageCount(101));
            Assert.Equal(1, player.GetItemAmount(3));
            // The fresh account's 1000 plus the stage's 100.
            Assert.Equal(1000 + 100, player.GetItemAmount(Const.MoneyId));
            Assert.Equal(1, player.Tasks.Single(t => t.TaskClassId == 1).CompletedTimes);
        }

        [Fact]
        public void TheNextStagePlaysAtSpeed2()
        {
            // The next-stage button on the win panel starts the following stage, and the speed
            // switch is then clicked in it.
            string[] screens = Play("stage_ui_next", Stages + Battle + FastForward + $"wait 1.5\nclick {Win}GameBattleNextStageBtn(Clone)\nwait 0.1\nclick GameSpeedUI/mySwitchBtn\nlist");

            Assert.Contains("GameCurrentStageText/myText \"山腰\"\n", screens[0]);
            Assert.Contains("GameSpeedUI/mySpeedText \"2\"\n", screens[0]); // the speed, once stage 101 is cleared
            Assert.DoesNotContain(Win, screens[0]); // not the last game's result
        }

        [Fact]
        public void AFastForwardedLossLeavesToTheMap()
        {
            Assert.Equal(ErrCode.Ok, Login("stage_ui_lose"));
            // Marks stage 101 cleared on the server, then unlinks so that the Play run logs in
            // again and sees the cleared count. Its Battle then starts the following stage, which
            // is lost here.
            ServerAccount.Player.SetStageCount(101, 1);
            ConnectManager.Instance.UnlinkPlayer();
            string[] screens = Play("stage_ui_lose", Stages + Battle + FastForward + $"list\nclick {Lose}LeaveGameBtn(Clone)/myBtn\nwait 0.1\nlist");

            Assert.Contains("GameCurrentStageText/myText \"山腰\"\n", screens[0]);
            Assert.Contains($"{Lose}LeaveGameBtn(Clone)/myBtn [click]\n", screens[0]);
            Assert.Equal(0, ServerAccount.Player.GetStageCount(102));
            // The loss pays nothing: money stays at 1000 and stage 102 is not counted.
            Assert.Equal(1000, ServerAccount.Player.GetItemAmount(Const.MoneyId));
            Assert.Contains("scene Map\n", screens[1]);
        }

        [Fact]
        public void APictureNotYetThePlayersShowsItsStages()
        {
            // The picture clicked is one listed as not yet the player's.
            string[] screens = Play("stage_ui_picture", ToMap + "click MainPanel/myPictureTab\nclick UIRoot/PicturePanel/myPictureContent/mySlot/PictureIconDeActive(Clone)/myBtn\nlist");

            Assert.Contains("/PictureStageIconDeActive(Clone)/myNameText \"松林\"\n", screens[0]);
        }
    }
}
