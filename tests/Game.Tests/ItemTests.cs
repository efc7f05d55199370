/*
 * Checks the refusal codes of merge, jingjie upgrade and achievement rewards, and that a name and
 * icon change outlives a fresh login. Call wraps a client Oper call whose callback takes an error
 * code, pumping until it fires. Merge sends its request straight through Rpc. Each test's steps
 * run in order on one account, so each result depends on the ones before it.
 */
using System;
using Common;
using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>The refusals of the bagualu merge, jingjie upgrade and achievements, name and icon: the panels' Oper calls against the stand-in server.</summary>
    [Collection("Network")]
    public class ItemTests : ServerTestBase
    {
        /// <summary>Runs an Oper call until its callback; returns the error code.</summary>
        static int Call(Action<Action<int>> oper)
        {
            // Null until the callback runs, so PumpUntil can tell a code of 0 from no answer yet.
            int? result = null;
            oper(errCode => result = errCode);
            PumpUntil(() => result != null);
            return result.Value;
        }

        static int Merge(int itemId, int amount)
        {
            // Goes through Rpc, so the server's checks answer even where the client would not send
            // the request.
            return Rpc(ReqType.PLAYER_ITEM_MERGE, new PlayerItemMergeRequest { ItemId = itemId, Amount = amount });
        }

        static int Upgrade()
        {
            // The method group converts to Action<Action<int>>, so Call passes it its callback.
            return Call(OperPlayerUpgrade.DoOperation);
        }

        [Fact]
        public void MergeIsRefusedPastTheCapWithoutFormulaBehindTheGateAndShortOfMaterials()
        {
            Assert.Equal(ErrCode.Ok, Login("item_merge_refused"));

            // One over Formula.MaxMergeAmountAtATime is refused as a bad request.
            Assert.Equal(ErrCode.REQUEST_ERROR, Merge(102, Formula.MaxMergeAmountAtATime + 1));
            Assert.Equal(ErrCode.PLAYER_ITEM_MERGE_FORMULA_NOT_EXIST, Merge(101, 1));
            // 破境丹 merges from Yinqi on
            Assert.Equal(ErrCode.PLAYER_FUNCTION_LIMITED, Merge(121, 1));
            // One 高级强化石 takes 5 of item 101 (see the bagualu UI test), so 3 need 15 against the 10
            // held.
            Assert.Equal(ErrCode.PLAYER_ITEM_NOT_ENOUGH, Merge(102, 3));
            // The refusals leave the account's 10 of item 101 untouched.
            Assert.Equal(10, MeManager.MainPlayer.GetItemAmount(101));
        }

        [Fact]
        public void JingjieUpgradeIsRefusedBelowTheLevelLimitWithoutItemsAndPastTheLastJingjie()
        {
            Assert.Equal(ErrCode.Ok, Login("item_jingjie_refused"));

            Assert.Equal(ErrCode.PLAYER_LEVEL_NOT_ENOUGH, Upgrade());
            // 10500 exp passes the level limit; the refusal moves to the missing items.
            Give((Const.PlayerExpItemId, 10500));
            Assert.Equal(ErrCode.PLAYER_ITEM_NOT_ENOUGH, Upgrade());
            // Enough items for exactly the two upgrades that follow.
            Give((121, 3), (111, 1));
            Assert.Equal(ErrCode.Ok, Upgrade());
            Assert.Equal(ErrCode.Ok, Upgrade());
            // Zhuji is the last row of player_jingjie.csv
            Assert.Equal(ErrCode.REQUEST_ERROR, Upgrade());
            Assert.Equal(Jingjie.Zhuji, MeManager.MainPlayer.Jingjie);
        }

        [Fact]
        public void AnAchievementIsRefusedBeforeItIsCompletedAndAfterItsRewardIsTaken()
        {
            Assert.Equal(ErrCode.Ok, Login("item_achievement"));
            var info = AchievementManager.Instance.GetInfo(1);
            var request = new IntData { Val = info.Id };

            Assert.Equal(ErrCode.REQUEST_ERROR, Rpc(ReqType.PLAYER_GET_ACHIEVEMENT_REWARD, request));
            Tasks.Progress(ServerAccount, "StageComplete", info.CompleteTimes);
            Assert.Equal(ErrCode.Ok, Rpc(ReqType.PLAYER_GET_ACHIEVEMENT_REWARD, request));
            Assert.Equal(ErrCode.REQUEST_ERROR, Rpc(ReqType.PLAYER_GET_ACHIEVEMENT_REWARD, request));
        }

        [Fact]
        public void NameAndIconChangeStayOnTheServerAndAnIllegalNameIsRefused()
        {
            Assert.Equal(ErrCode.Ok, Login("item_name"));

            Assert.Equal(ErrCode.Ok, Call(done => OperPlayerChangeName.DoOperation("青云子", done)));
            Assert.Equal(ErrCode.Ok, Call(done => OperPlayerChangeIcon.DoOperation("2", done)));
            // The same name with a space inside is refused.
            Assert.Equal(ErrCode.PLAYER_NAME_TOO_ILLEGAL, Call(done => OperPlayerChangeName.DoOperation("青云 子", done)));

            // Dropping all client state makes the second login read the name and icon back from
            // the server.
            MeManager.Instance.ResetAll();
            Assert.Equal(ErrCode.Ok, Login("item_name"));
            Assert.Equal("青云子", MeManager.MainPlayer.Name);
            Assert.Equal("2", MeManager.MainPlayer.Icon);
        }
    }
}
