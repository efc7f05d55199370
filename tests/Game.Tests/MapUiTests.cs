using System;
using System.Linq;
using Common;
using Xunit;

namespace Game.Tests
{
    /// <summary>The map jobs as a user types them into the UnityPlayer, against the server stand-in.</summary>
    [Collection("Network")]
    public class MapUiTests : ServerTestBase
    {
        /// <summary>
        /// Item is the path prefix of the first item in the home editor's item slot, finished by
        /// the button to click. Furniture is the path of the 7002 entity that the drag lines move.
        /// </summary>
        const string Item = "UIRoot/PlayerHomeEditorPanel/myItemSlot/PlayerHomeEditorItem(Clone)(Clone)/", Furniture = "MapRoot/myContainer/myEntitySlot/7002(Clone)";

        [Fact]
        public void FlyFromTheMainPanelThenLandWhereTheGroundIsTappedTwiceTheStageNamesFadingInFlight()
        {
            // screens[0] is taken after the fly button, and screens[1] after two touches on the
            // same ground point (20, 0, 5) and a second's wait.
            string[] screens = Play("map_ui_fly", ToMap + "click MainPanel/myWorldBtn/myButton\nwait 1\nclick MainPanel/myFlyBtn\nwait 0.5\nlist\n"
                + "touch 20 0 5\ntouch 20 0 5\nwait 1\nlist\n");

            Assert.Contains("/3000(Clone) at (0.0, 10.0, 0.0)\n", screens[0]);
            Assert.DoesNotContain("EntityNameUI", screens[0]);
            Assert.Contains("/3000(Clone) at (20.0, 0.0, 5.0)\n", screens[1]);
            Assert.Contains("EntityNameUI(Clone)[1]/myCanvasGroup/myAttach/myText \"试炼洞府\"\n", screens[1]);
        }

        [Fact]
        public void ThePictureOfTheWorldMapIsMarkedAndEntered()
        {
            string[] screens = Play("map_ui_picture", ToMap + "click MainPanel/myWorldBtn/myButton\nwait 1\nclick MainPanel/myPictureTab\n"
                + "click UIRoot/PicturePanel/myPictureContent/myCurrentObj/myEnterBtn\nlist\n");

            Assert.Contains("UIRoot/PicturePanel/myStageContent/myStagePanel/mySlot/PictureStageIconDeActive(Clone)/myNameText \"松林\"\n", screens[0]);
        }

        [Fact]
        public void WorldBattleShowsItsFightersAtTheirCellsWithTheirHpAndNoStageAndItsWinUnlocksTheStagesArea()
        {
            // The cast gives the lambda a type so it can sit among the params steps. Lines runs it
            // only when the player asks for the line after the last typed one. So screens[0] shows
            // the battle as it opens, and the step then pumps until the result has reached the
            // client, before Play returns.
            string[] screens = Play("map_ui_battle", ToMap + "click MainPanel/myWorldBtn/myButton\nwait 1\nclick EntityNameUIManager/mySlot/EntityNameUI(Clone)/myCanvasGroup/myAttach/myBtn\n"
                + "wait 1\nlist\n", (Action)(() =>
                {
                    EcContainer world = MeManager.Instance.CurrentMap.Container; // the result's changes to the world, pushed as the battle plays
                    // Done when area 1 of the root entity's AreaAgentComponent reports unlocked
                    // and no entity of class 160 is left in the world.
                    PumpUntil(() => world.RootEntity.GetComponent<AreaAgentComponent>().IsAreaUnlocked(1) && world.EntityDict.Values.All(e => e.ClassId != 160));
                }));

            // The scene line is the first line the list prints, so the battle world has replaced
            // the map by then.
            Assert.StartsWith("list\nscene BattleWorld\n", screens[0]);
            Assert.Contains("/3100(Clone) at cell 1,2 HP 100%\n", screens[0]);
            Assert.Contains("/3500(Clone) at cell 5,2 HP ", screens[0]);
            Assert.DoesNotContain("stage_0", screens[0]);
        }

        [Fact]
        public void AStageTypeWorldStageIsFoughtFromItsWindowStageByStage()
        {
            const string Fight = "touch -10 0 5\nlist\nclick UIRoot/StageStageUI/myBattleBtn\nwait 0.1\nlist\n";
            // Fight runs twice, so the screens are: 0 the window after the touch, 1 the battle
            // after its button, 2 the end panel after the fast forward, and 3 and 4 the window and
            // battle of the second fight.
            string[] screens = Play("map_ui_stage", ToMap + "click MainPanel/myWorldBtn/myButton\nwait 1\n" + Fight
                + "click GameFastforwardBtn/myBtn\nwait 1.5\nlist\nclick GameEndUI/GameAwardPanel(Clone)/LeaveGameBtn(Clone)/myBtn\nwait 1.5\n" + Fight);

            Assert.Contains("UIRoot/StageStageUI/myStageName \"试炼洞府\"\n", screens[0]);
            Assert.Contains("UIRoot/StageStageUI/myStageDesc \"前人留下的试炼之地，闯过各关可得奖励\"\n", screens[0]);
            Assert.Contains("GameCurrentStageText/myText \"松林\"\n", screens[1]);
            Assert.Contains("GameEndUI/GameAwardPanel(Clone)/LeaveGameBtn(Clone)/myBtn [click]\n", screens[2]);
            Assert.Contains("GameCurrentStageText/myText \"断崖\"\n", screens[4]); // the won stage moved the world stage to its next
        }

        [Fact]
        public void HomeLayoutEditedByTouchesIsThereAtTheNextLoginAndAFurniturePutIsSaved()
        {
            // The first run edits and saves. The second Play on the same device is the next login,
            // so its screens[0] shows the saved layout before any edit.
            Play("map_ui_edit", ToMap + $"click MainPanel/myHomeEditBtn\ntouch -3 0 2\nclick UIRoot/PlayerHomeEditorPanel/myPickUpBtn\ntouch 0 0 2\ndrag {Furniture} 150 0 0.5\n"
                + "click UIRoot/PlayerHomeEditorPanel/mySaveBtn\nwait 0.5\n");
            // screens[1] is taken after putting the first item of the editor's list. The save then
            // sends it, and the server's home map is read once Play has returned.
            string[] screens = Play("map_ui_edit", ToMap + $"list\nclick MainPanel/myHomeEditBtn\nclick {Item}myPutBtn\nlist\n"
                + "click UIRoot/PlayerHomeEditorPanel/mySaveBtn\nwait 0.5\n");
            EcContainer home = ServerAccount.Maps.Values.Single(m => m.ClassId == Const.GetMapDefClassId(MapType.Home));

            Assert.DoesNotContain("/7001(Clone)", screens[0]);
            // Touched at x 0 and dragged by 150, the furniture ends at x 1.5, and z keeps the
            // touched 2.0.
            Assert.Contains("/7002(Clone) at (1.5, 0.0, 2.0)\n", screens[0]);
            // The put furniture is listed as a line of its own, not under the map's entity slot
            // path.
            Assert.Contains("\n7001(Clone) at (", screens[1]);
            Assert.Contains(home.EntityDict.Values, e => e.ClassId == 7001);
            Assert.Equal(3, home.RootEntity.GetComponent<HomeComponent>().FurnitureList.Count);
        }

        [Fact]
        public void AFurnitureDraggedOntoAnotherIsMarkedAndCannotBeSavedTillItIsDraggedOff()
        {
            // The drag of 300 lands 7002 at x 3.0, where 7003 also stands. The drag of -150 takes
            // it back to x 1.5, which ends the overlap.
            string[] screens = Play("map_ui_overlap", ToMap + $"click MainPanel/myHomeEditBtn\ntouch 0 0 2\ndrag {Furniture} 300 0 0.5\nlist\ndrag {Furniture} -150 0 0.5\nlist\n");

            Assert.Contains("/7002(Clone) at (3.0, 0.0, 2.0)\n", screens[0]);
            Assert.Contains("UIRoot/PlayerHomeEditorPanel/myCannotSaveHint", screens[0]);
            Assert.DoesNotContain("mySaveBtn", screens[0]);
            Assert.Contains("/7002(Clone) at (1.5, 0.0, 2.0)\n", screens[1]); // the dragged one, not the one under it
            Assert.Contains("/7003(Clone) at (3.0, 0.0, 2.0)\n", screens[1]);
            Assert.Contains("UIRoot/PlayerHomeEditorPanel/mySaveBtn [click]", screens[1]);
        }
    }
}
