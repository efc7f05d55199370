using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The stage jobs as a user types them in the UnityPlayer, against the stand-in.</summary>
    [Collection("Network")]
    public class StageUiTests : ServerTestBase
    {
        [Fact]
        public void ALockedStageSaysWhyAWinShowsItsLevelTheNextLostStageTheLosePanelAndThePictureItsStages()
        {
            const string win = "GameEndUI/GameAwardPanel(Clone)/", lose = "GameEndUI/GameLosePanel(Clone)/";
            LogUtilsRegister.Register();
            SystemInfo.deviceUniqueIdentifier = "stage_ui";
            StringWriter output = new StringWriter();
            string errors = ConfigTests.Errors(() => new UnityPlayer.Player().Run(new StringReader("wait 0.5\nclick LoginPanel/myLoginBtn\nwait 1.5\n"
                + "click MainPanel/myStageTab\nclick UIRoot/StageListPanel/StageListPanelChapter(Clone)/StageListPanelItem(Clone)[1]/myBtn\nlist\n"
                + "click UIRoot/MessageDialog/myOkBtn\nclick UIRoot/StageListPanel/myBattleBtn\nwait 0.1\nclick GameFastforwardBtn/myBtn\nwait 1.5\nlist\n"
                + $"click {win}GameBattleNextStageBtn(Clone)\nwait 0.1\nclick GameFastforwardBtn/myBtn\nwait 1.5\nlist\nclick {lose}LeaveGameBtn(Clone)/myBtn\n"
                + "wait 0.1\nclick MainPanel/myPictureTab\nclick UIRoot/PicturePanel/myPictureContent/mySlot/PictureIconDeActive(Clone)/myBtn\nlist\nquit\n"), output));
            string[] screens = output.ToString().Split("> ").Where(b => b.StartsWith("list")).ToArray();

            Assert.Equal("", errors);
            Assert.Contains("UIRoot/MessageDialog/myText \"请先通关前一关\"\n", screens[0]);
            Assert.Contains($"{win}myLevelText \"Lv.1/5\"\n", screens[1]);
            Assert.Contains($"{win}myExpText \"+60\"\n", screens[1]);
            Assert.Contains($"{lose}LeaveGameBtn(Clone)/myBtn [click]\n", screens[2]);
            Assert.DoesNotContain(win, screens[2]); // not the last game's result
            Assert.Contains("scene Map\n", screens[3]);
            Assert.Contains("/PictureStageIconDeActive(Clone)/myNameText \"松林\"\n", screens[3]);
            Assert.Empty(myErrors);
        }
    }
}
