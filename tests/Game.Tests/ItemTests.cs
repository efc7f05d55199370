using System;
using System.Collections.Generic;
using Common;
using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>Bagualu merge, gacha, jingjie upgrade, achievements, name and icon: the panels' Oper calls against the stand-in server.</summary>
    [Collection("Network")]
    public class ItemTests : ServerTestBase
    {
        /// <summary>Runs an Oper call until its callback; returns the error code.</summary>
        static int Call(Action<Action<int>> oper)
        {
            int? result = null;
            oper(errCode => result = errCode);
            PumpUntil(() => result != null);
            return result.Value;
        }

        /// <summary>Runs the action; returns the PLAYER_AWARD messages that reached the client meanwhile.</summary>
        static List<PlayerAwardMsg> AwardsOf(Action action)
        {
            var awards = new List<PlayerAwardMsg>();
            AwardManager.AwardDel handler = msg =>
            {
                awards.Add(msg);
                return false;
            };
            AwardManager.Instance.AwardHandlerList.Insert(0, handler);
            try
            {
                action();
            }
            finally
            {
                AwardManager.Instance.RemoveHandler(handler);
            }
            return awards;
        }

        static int Merge(int itemId, int amount)
        {
            return Rpc(ReqType.PLAYER_ITEM_MERGE, new PlayerItemMergeRequest { ItemId = itemId, Amount = amount });
        }

        static int Upgrade()
        {
            return Call(OperPlayerUpgrade.DoOperation);
        }

        [Fact]
        public void MergeTurnsTheMaterialsIntoTheProductInTheBag()
        {
            Assert.Equal(ErrCode.Ok, Login("item_merge"));
            var player = MeManager.MainPlayer;

            var awards = AwardsOf(() => Call(done => OperPlayerItemMerge.DoOperation(102, 2, () => done(0))));

            Assert.Equal(0, player.GetItemAmount(101));
            Assert.Equal(2, player.GetItemAmount(102));
            var award = Assert.Single(awards);
            Assert.Equal(SourceOperate.ItemMerge, award.SourceData.SourceOperate);
            Assert.Equal(102, Assert.Single(award.DataList).Id);
        }

        [Fact]
        public void MergeIsRefusedPastTheCapWithoutFormulaBehindTheGateAndShortOfMaterials()
        {
            Assert.Equal(ErrCode.Ok, Login("item_merge_refused"));

            Assert.Equal(ErrCode.REQUEST_ERROR, Merge(102, Formula.MaxMergeAmountAtATime + 1));
            Assert.Equal(ErrCode.PLAYER_ITEM_MERGE_FORMULA_NOT_EXIST, Merge(101, 1));
            // 破境丹 merges from Yinqi on
            Assert.Equal(ErrCode.PLAYER_FUNCTION_LIMITED, Merge(121, 1));
            Assert.Equal(ErrCode.PLAYER_ITEM_NOT_ENOUGH, Merge(102, 3));
            Assert.Equal(10, MeManager.MainPlayer.GetItemAmount(101));
        }

        [Fact]
        public void TenPullsPayTheirPriceAndRollTheChestWithItsQualityPityThenShortDiamondsAreRefused()
        {
            Assert.Equal(ErrCode.Ok, Login("item_gacha"));
            var player = MeManager.MainPlayer;
            int price = ChestManager.Instance.GetInfo(6000).ItemInfo.GetPrice(Const.DiamonId);
            Assert.Equal(10 * price, player.GetItemAmount(Const.DiamonId));
            int errCode = -1;

            var awards = AwardsOf(() => errCode = Call(done => OperPlayerOpenChest.DoOperation(6000, 10, Const.DiamonId, done)));

            Assert.Equal(ErrCode.Ok, errCode);
            Assert.Equal(0, player.GetItemAmount(Const.DiamonId));
            var award = Assert.Single(awards);
            Assert.Equal(SourceOperate.OpenChest, award.SourceData.SourceOperate);
            Assert.Equal(10, award.DataList.Count);
            Assert.All(award.DataList, data => Assert.Contains(data.Id, RewardRuleManager.Instance.GetRewardRule(10).IdList));
            // rule 10 gives a Blue at the latest on the tenth roll without one
            Assert.Contains(award.DataList, data => ItemManager.Instance.GetInfo(data.Id).Quality >= Quality.Blue);

            Assert.Equal(ErrCode.PLAYER_ITEM_NOT_ENOUGH, Call(done => OperPlayerOpenChest.DoOperation(6000, 1, Const.DiamonId, done)));
        }

        [Fact]
        public void ThePityPickGoesByTheRulesWeights()
        {
            // rule 10's Blue pity falls on 剑气 (weight 1) or its pieces (weight 10)
            var player = PlayerFactory.Create(1);
            int skills = 0;
            for (int i = 0; i < 200; i++)
            {
                player.SetRewardQualityAtTimes(10, new Dictionary<Quality, int> { { Quality.Blue, 9 } });
                skills += Awards.Roll(player, 10).FindAll(item => item.Key == 1112).Count;
            }
            Assert.InRange(skills, 1, 50);
        }

        [Fact]
        public void JingjieUpgradeTakesItsItemsAndLiftsTheLevelCap()
        {
            Assert.Equal(ErrCode.Ok, Login("item_jingjie"));
            var player = MeManager.MainPlayer;
            var levels = new List<int>();
            // what PlayerLevelUpEffectHandle pops LevelUpConfirmDialog on
            player.OnLevelUpdate += levels.Add;
            // level 6 by exp, held at Duanti's limit 5
            Give((Const.PlayerExpItemId, 1500), (121, 1));

            Assert.Equal(ErrCode.Ok, Upgrade());

            Assert.Equal(Jingjie.Yinqi, player.Jingjie);
            Assert.Equal(0, player.GetItemAmount(121));
            Assert.Equal(new List<int> { 5, 6 }, levels);
            Assert.Equal(6, player.Tasks.Find(t => t.TaskClassId == 2).CompletedTimes);
        }

        [Fact]
        public void JingjieUpgradeIsRefusedBelowTheLevelLimitWithoutItemsAndPastTheLastJingjie()
        {
            Assert.Equal(ErrCode.Ok, Login("item_jingjie_refused"));

            Assert.Equal(ErrCode.PLAYER_LEVEL_NOT_ENOUGH, Upgrade());
            Give((Const.PlayerExpItemId, 10500));
            Assert.Equal(ErrCode.PLAYER_ITEM_NOT_ENOUGH, Upgrade());
            Give((121, 3), (111, 1));
            Assert.Equal(ErrCode.Ok, Upgrade());
            Assert.Equal(ErrCode.Ok, Upgrade());
            // Zhuji is the last row of player_jingjie.csv
            Assert.Equal(ErrCode.REQUEST_ERROR, Upgrade());
            Assert.Equal(Jingjie.Zhuji, MeManager.MainPlayer.Jingjie);
        }

        [Fact]
        public void CompletedAchievementGivesItsRewardOnce()
        {
            Assert.Equal(ErrCode.Ok, Login("item_achievement"));
            var player = MeManager.MainPlayer;
            var info = AchievementManager.Instance.GetInfo(1);
            Assert.Equal(ErrCode.REQUEST_ERROR, Rpc(ReqType.PLAYER_GET_ACHIEVEMENT_REWARD, new IntData { Val = info.Id }));
            // as the stage handlers report a stage won
            Tasks.Progress(ServerAccount, "StageComplete", info.CompleteTimes);
            PumpUntil(() => info.GetState(player) == AchievementState.Completed);
            int diamonds = player.GetItemAmount(Const.DiamonId);

            var awards = AwardsOf(() => Call(done => OperPlayerGetAchievementReward.DoOperation(info.Id, () => done(0))));

            Assert.Equal(AchievementState.Received, info.GetState(player));
            Assert.Equal(diamonds + info.Reward[Const.DiamonId], player.GetItemAmount(Const.DiamonId));
            Assert.Equal(SourceOperate.Achievement, Assert.Single(awards).SourceData.SourceOperate);
            Assert.Equal(ErrCode.REQUEST_ERROR, Rpc(ReqType.PLAYER_GET_ACHIEVEMENT_REWARD, new IntData { Val = info.Id }));
        }

        [Fact]
        public void LevelFromMopUpAwardsCompletesTheLevelAchievement()
        {
            Assert.Equal(ErrCode.Ok, Login("item_level_task"));
            var info = AchievementManager.Instance.GetInfo(3);
            ServerAccount.Player.SetStageCount(101, 1);

            // 17 times 60 exp: level 5
            Assert.Equal(ErrCode.Ok, Rpc(ReqType.PLAYER_MOP_UP_STAGE, new PlayerMopUpStageRequest { StageId = 101, Count = 17 }));

            PumpUntil(() => info.GetState(MeManager.MainPlayer) == AchievementState.Completed);
            Assert.Equal(1, info.Reward[121]);
        }

        [Fact]
        public void NameAndIconChangeStayOnTheServerAndAnIllegalNameIsRefused()
        {
            Assert.Equal(ErrCode.Ok, Login("item_name"));

            Assert.Equal(ErrCode.Ok, Call(done => OperPlayerChangeName.DoOperation("青云子", done)));
            Assert.Equal(ErrCode.Ok, Call(done => OperPlayerChangeIcon.DoOperation("2", done)));
            Assert.Equal(ErrCode.PLAYER_NAME_TOO_ILLEGAL, Call(done => OperPlayerChangeName.DoOperation("青云 子", done)));

            MeManager.Instance.ResetAll();
            Assert.Equal(ErrCode.Ok, Login("item_name"));
            Assert.Equal("青云子", MeManager.MainPlayer.Name);
            Assert.Equal("2", MeManager.MainPlayer.Icon);
        }
    }
}
