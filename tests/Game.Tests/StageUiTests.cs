using System.Linq;
using Common;
using Xunit;

namespace Game.Tests
{
    /// <summary>The stage jobs as a user types them in the UnityPlayer, against the stand-in.</summary>
    [Collection("Network")]
    public class StageUiTests : ServerTestBase
    {
        [Fact]
        public void ALockedStageSaysWhyAWinShowsItsAwardsTheNextPlaysFasterAndIsLostAndThePictureShowsItsStages()
        {
            const string win = "GameEndUI/GameAwardPanel(Clone)/", lose = "GameEndUI/GameLosePanel(Clone)/";
            string[] screens = Play("stage_ui", ToMap + "click MainPanel/myStageTab\nclick UIRoot/StageListPanel/StageListPanelChapter(Clone)/StageListPanelItem(Clone)[1]/myBtn\nlist\n"
                + "click UIRoot/MessageDialog/myOkBtn\nclick UIRoot/StageListPanel/myBattleBtn\nwait 1\nlist\nclick GameFastforwardBtn/myBtn\nwait 1.5\nlist\n"
                + $"click {win}GameBattleNextStageBtn(Clone)\nwait 0.1\nclick GameSpeedUI/mySwitchBtn\nlist\nclick GameFastforwardBtn/myBtn\nwait 1.5\nlist\nclick {lose}LeaveGameBtn(Clone)/myBtn\n"
                + "wait 0.1\nclick MainPanel/myPictureTab\nclick UIRoot/PicturePanel/myPictureContent/mySlot/PictureIconDeActive(Clone)/myBtn\nlist");
            Player player = ServerAccount.Player;

            Assert.Contains("UIRoot/MessageDialog/myText \"请先通关前一关\"\n", screens[0]);
            Assert.Contains("/3500(Clone) at cell 5,2 HP ", screens[1]); // the turns play in time
            Assert.DoesNotContain("GameEndUI", screens[1]);
            Assert.Contains($"{win}myLevelText \"Lv.1/5\"\n", screens[2]);
            Assert.Contains($"{win}myExpText \"+60\"\n", screens[2]);
            Assert.Equal(1, player.GetStageCount(101));
            Assert.Equal(1, player.GetItemAmount(3));
            Assert.Equal(1, player.Tasks.Single(t => t.TaskClassId == 1).CompletedTimes);
            Assert.Contains("GameSpeedUI/mySpeedText \"2\"\n", screens[3]); // the speed, once stage 101 is cleared
            Assert.Contains($"{lose}LeaveGameBtn(Clone)/myBtn [click]\n", screens[4]);
            Assert.DoesNotContain(win, screens[4]); // not the last game's result
            Assert.Equal(0, player.GetStageCount(102));
            Assert.Equal(1000 + 100, player.GetItemAmount(Const.MoneyId)); // the win's
            Assert.Contains("scene Map\n", screens[5]);
            Assert.Contains("/PictureStageIconDeActive(Clone)/myNameText \"松林\"\n", screens[5]);
        }
    }
}
