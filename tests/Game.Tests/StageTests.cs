/*
 * Tests stage starts, mop-ups, a secret area, the demon battlefield, picture stages and a debug
 * move through the panels' Oper calls. StartStage waits past the start's answer for the game
 * result, so a test can read the result and the post-battle amounts right after it. Several tests
 * set the server's account directly, such as its jingjie, creation time or hang-up refresh time,
 * to reach states a fresh login lacks.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Xunit;
using ErrCode = Common.ErrCode;

namespace Game.Tests
{
    /// <summary>Stages, battles, mop-up, secret areas, the demon battlefield and pictures: the panels' Oper calls against the stand-in server.</summary>
    [Collection("Network")]
    public class StageTests : ServerTestBase
    {
        /// <summary>
        /// AwardManager is a singleton shared across the collection, so awards left by an earlier
        /// test would break the Single lookup in the demon battlefield test.
        /// </summary>
        public StageTests()
        {
            // a fresh client has no award waiting for its panels
            AwardManager.Instance.MsgList.Clear();
        }

        /// <summary>As StageInfoPanel, StageListPanel and GameBattleNextStageBtn start a stage; the game's start and turns come
        /// before the answer, its result after (waited for here).</summary>
        static int StartStage(int stageId)
        {
            int? result = null;
            OperPlayerStartStage.DoOperation(stageId, errCode => result = errCode);
            // After a refusal no game runs, so only the error code is waited for. After Ok the
            // wait also covers the result.
            PumpUntil(() => result != null && (result != ErrCode.Ok || MeManager.Instance.GameResult != null));
            return result.Value;
        }

        static int MopUp(int stageId, int count, out List<PlayerAwardMsg> awards)
        {
            int? result = null;
            List<PlayerAwardMsg> list = null;
            // The answer carries one award message for each time mopped up.
            OperPlayerMopUpStage.DoOperation(stageId, count, (errCode, awardList) =>
            {
                result = errCode;
                list = awardList;
            });
            PumpUntil(() => result != null);
            awards = list;
            return result.Value;
        }

        static EcEntity Me()
        {
            // Finds the entity in the current game whose character belongs to the logged-in
            // player. It returns null if there is none and throws if there is more than one.
            return MeManager.MainGame.Container.EntityDict.Values.SingleOrDefault(e => e.GetComponent<CharacterComponent>()?.PlayerId == MeManager.MainPlayer.Id);
        }

        [Fact]
        public void StageBehindAnUnclearedPreStageIsRefused()
        {
            Assert.Equal(ErrCode.Ok, Login("stage_locked"));

            Assert.Equal(ErrCode.PLAYER_STAGE_NOT_AVAILABLE, StartStage(102));
        }

        [Fact]
        public void MopUpOfAClearedStageGivesEachTimesAwardsInTheAnswer()
        {
            Assert.Equal(ErrCode.Ok, Login("stage_mop_up"));
            var player = MeManager.MainPlayer;
            // A stage never cleared cannot be mopped up, so it is first won through StartStage.
            Assert.Equal(ErrCode.PLAYER_STAGE_FIRST_NOT_SUPPORT_MOP_UP, MopUp(101, 1, out _));
            Assert.Equal(ErrCode.Ok, StartStage(101));
            // Money is read after the win so that only the mop-up counts: three times at 100 each
            // gives the +300.
            int money = player.GetItemAmount(Const.MoneyId);

            Assert.Equal(ErrCode.Ok, MopUp(101, 3, out List<PlayerAwardMsg> awards));

            // what MopUpResultPanel shows: one entry a time, RepeatAwards [1,2,3]
            Assert.Equal(3, awards.Count);
            Assert.All(awards, a => Assert.Equal(new[] { Const.MoneyId, Const.PlayerExpItemId, 101 }, a.DataList.Select(d => d.Id)));
            Assert.Equal(money + 300, player.GetItemAmount(Const.MoneyId));
            // One win plus three mop-ups makes 4, both for the stage count and for task 1's
            // completions.
            Assert.Equal(4, player.GetStageCount(101));
            Assert.Equal(4, player.Tasks.Single(t => t.TaskClassId == 1).CompletedTimes);
            Assert.Equal(player.GetItemAmount(101), ServerAccount.Player.GetItemAmount(101));
        }

        [Fact]
        public void SecretAreaOpensAtItsLevelCostsItsStoneAndCountsItsTimes()
        {
            Assert.Equal(ErrCode.Ok, Login("stage_secret"));
            var player = MeManager.MainPlayer;
            // Refused until the 300 experience below is given. The one item 3 is the stone that
            // the entry spends.
            Assert.Equal(ErrCode.PLAYER_FUNCTION_LIMITED, StartStage(301));
            Give((Const.PlayerExpItemId, 300), (3, 1));

            Assert.Equal(ErrCode.Ok, StartStage(301));
            Assert.Equal(2002, MeManager.MainGame.Container.ClassId);
            Assert.Equal(0, player.GetItemAmount(3));
            Assert.True(MeManager.Instance.GameResult.Win);
            // Three more times exceed the repeat count. A single time is refused for its cost,
            // since the only stone has been spent.
            Assert.Equal(ErrCode.PLAYER_STAGE_REPEAT_COUNT_FULL, MopUp(301, 3, out _));
            Assert.Equal(ErrCode.PLAYER_STAGE_COST_NOT_ENOUGH, MopUp(301, 1, out _));
        }

        [Fact]
        public void DemonBattlefieldClearBanksTheOldLayersHangUpRewardAndTheClaimPaysItWithTheNewLayers()
        {
            Assert.Equal(ErrCode.Ok, Login("stage_demon"));
            var player = MeManager.MainPlayer;
            // The jingjie is raised on the server only, before stage 401 is started.
            ServerAccount.Player.Jingjie = Jingjie.Yinqi;
            Give((Const.PlayerExpItemId, 1000));
            Assert.Equal(ErrCode.Ok, StartStage(401));
            Assert.Equal(2003, MeManager.MainGame.Container.ClassId);
            PumpUntil(() => player.DemonBattlefieldLayer == 1); // the clear comes after the result
            Assert.Equal(ErrCode.PLAYER_STAGE_NOT_SUPPORT_MOP_UP, MopUp(401, 1, out _));

            // created three hours ago, layer 1 cleared two hours ago, layer 2 one hour ago
            ServerAccount.Player.CreateTime -= 10800 * 1000;
            // Moves the hang-up clock back two hours, so that clearing layer 2 banks two hours of
            // layer 1's reward.
            ServerAccount.Player.LastDemonBattlefieldHangUpRefreshTime -= 7200 * 1000;
            Assert.Equal(ErrCode.Ok, StartStage(402));
            PumpUntil(() => player.DemonBattlefieldLayer == 2); // the clear comes after the result
            // One further hour at layer 2 before the claim.
            ServerAccount.Player.LastDemonBattlefieldHangUpRefreshTime -= 3600 * 1000;
            bool done = false;
            OperPlayerGetDemonBattlefieldHangUpReward.DoOperation(() => done = true);
            PumpUntil(() => done);
            // what StageDemonBattlefieldPanel takes: two hours of layer 1's HangUpReward and one of layer 2's
            var award = AwardManager.Instance.MsgList.Single(m => m.SourceData.SourceOperate == SourceOperate.DemonBattlefieldHangUp);
            Assert.Equal(new[] { (1, 2100), (50, 420), (53, 70) }, award.DataList.Select(d => (d.Id, d.Amount)));
            Assert.Empty(ServerAccount.Player.DemonBattleFieldHangUpReward);
            Assert.True(TimeManager.Instance.CalcTimeElapsed(player.LastDemonBattlefieldHangUpRewardTime) < Formula.GetDemonBattlefieldTimeDelta);
        }

        [Fact]
        public void PictureStagesStayUnclearedWhenAPanelTriesToStartThem()
        {
            Assert.Equal(ErrCode.Ok, Login("stage_picture"));
            // PictureStagePanel: the picture's stages, active once cleared
            var stages = PictureStageManager.Instance.GetPictureInfo(1).StageList;
            // Picture 1 holds stages 501 and 502.
            Assert.Equal(new[] { 501, 502 }, stages);

            // The start is refused, so no stage count moves.
            Assert.Equal(ErrCode.PLAYER_STAGE_NOT_ALLOW_USER_START, StartStage(501));
            Assert.All(stages, s => Assert.Equal(0, MeManager.MainPlayer.GetStageCount(s)));
        }

        [Fact]
        public void DebugMovePutsTheCharacterOnTheCell()
        {
            Assert.Equal(ErrCode.Ok, Login("stage_debug"));
            Assert.Equal(ErrCode.Ok, StartStage(101));

            // The move has no callback, so it is seen only by pumping until the entity stands on
            // (2, 3).
            OperPlayerDebugMove.DoOperation(Me().Id, new Pos2d(2, 3));

            // the Move action comes and goes
            PumpUntil(() => Me().GridTransform.Pos == new Pos2d(2, 3) && Me().GetComponent<ActionAgentComponent>().ActionDatas.Count == 0);
            // myErrors collects the error logs that the base constructor routes to it; the move
            // must log none.
            Assert.Empty(myErrors);
        }
    }
}
