/*
 * Tests the equipment operations: wear, take off, level up, upgrade, refine and split. Success
 * paths call the client's Oper DoOperation with a callback and pump until it fires. They then
 * compare the client's player (Me) with the server's (ServerAccount.Player). Refusals send a
 * hand-built request through Rpc and check only the returned error code. Each test logs in under
 * its own device name, so its account starts fresh.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Xunit;

namespace Game.Tests
{
    /// <summary>The equipment panels' Oper calls against the stand-in server.</summary>
    [Collection("Network")]
    public class EquipTests : ServerTestBase
    {
        /// <summary>
        /// Item class ids from the config; Oper calls and requests take bag indexes, which Index
        /// looks up.
        /// </summary>
        const int Sword = 1001, Blade = 1002, StrengthenMat = 101, AdvancedStrengthenMat = 102, RefineSand = 111;

        /// <summary>
        /// The client's player, so checks through Me and Param show the state the client received,
        /// not the server's copy.
        /// </summary>
        static Player Me => MeManager.MainPlayer;

        /// <summary>
        /// Finds one item by class id; where several copies exist (blades), the tests use
        /// FindItemById for all their indexes.
        /// </summary>
        static int Index(int id) => Me.GetItemById(id).ItemIndex;

        static ItemParamEquip Param(int index) => Me.GetItem(index).GetParam<ItemParamEquip>();

        [Fact]
        public void WearAndTakeOffTheSwordFromTheBag()
        {
            Assert.Equal(ErrCode.Ok, Login("equip_wear"));
            int sword = Index(Sword);
            bool done = false;

            OperPlayerWearEquip.DoOperation(EquipPos.Weapon, sword, () => done = true);
            PumpUntil(() => done);
            Assert.Equal(sword, Me.Equips[EquipPos.Weapon]);
            Assert.Equal(sword, ServerAccount.Player.Equips[EquipPos.Weapon]);

            // Must be cleared before the second operation, or PumpUntil would return at once.
            done = false;
            OperPlayerTakeOffEquip.DoOperation(EquipPos.Weapon, () => done = true);
            PumpUntil(() => done);
            // Taking off removes the slot's entry rather than leaving it holding an index.
            Assert.Empty(Me.Equips);
            Assert.Empty(ServerAccount.Player.Equips);
        }

        [Fact]
        public void WearingInTheWrongSlotComesBackWithCanEquipsCode()
        {
            Assert.Equal(ErrCode.Ok, Login("equip_slot"));
            // A sword asked into the Bell slot is refused for its type.
            var request = new PlayerWearEquipRequest { EquipPos = EquipPos.Bell, Index = Index(Sword) };

            Assert.Equal(ErrCode.PLAYER_EQUIPT_TYPE_POS_ERROR, Rpc(ReqType.PLAYER_WEAR_EQUIP, request));
        }

        [Fact]
        public void LevelUpTakesTheMaterialsAndRaisesTheLevel()
        {
            Assert.Equal(ErrCode.Ok, Login("equip_level"));
            int sword = Index(Sword);
            (int, int)? levels = null;

            // 3 × 10 exp: level 2 needs 20, 10 are left over
            OperPlayerEquipLevelUp.DoOperation(sword, new Dictionary<int, int> { { Index(StrengthenMat), 3 } }, (from, to) => levels = (from, to));
            PumpUntil(() => levels != null);

            // The callback reports the levels before and after: 1 to 2.
            Assert.Equal((1, 2), levels);
            Assert.Equal(10, Param(sword).Exp);
            // The account's 10 stones less the 3 spent; the same on client and server.
            Assert.Equal(7, Me.GetItemAmount(StrengthenMat));
            Assert.Equal(7, ServerAccount.Player.GetItemAmount(StrengthenMat));

            // 10 + 7 × 10 + 50 exp: levels 3 and 4 need 40 and 60, 30 are left over
            Give((AdvancedStrengthenMat, 1));
            // Reset so PumpUntil waits for the second callback, not the first one's value.
            levels = null;
            // Spends all 7 remaining stones and the advanced one given just above.
            OperPlayerEquipLevelUp.DoOperation(sword, new Dictionary<int, int> { { Index(StrengthenMat), 7 }, { Index(AdvancedStrengthenMat), 1 } }, (from, to) => levels = (from, to));
            PumpUntil(() => levels != null);

            Assert.Equal((2, 4), levels);
            Assert.Equal(30, Param(sword).Exp);
        }

        [Fact]
        public void LevelUpWithoutMaterialsIsRefused()
        {
            Assert.Equal(ErrCode.Ok, Login("equip_level_none"));
            // An empty material map is refused before any exp is counted.
            var request = new PlayerEquipLevelUpRequest { EquipIndex = Index(Sword), Materials = new Dictionary<int, int>() };

            Assert.Equal(ErrCode.PLAYER_EQUIP_LEVEL_UP_MATERIAL_NOT_ENOUGH, Rpc(ReqType.PLAYER_EQUIP_LEVEL_UP, request));
        }

        [Fact]
        public void LevelUpStopsAtTheUpgradeLevelsLimit()
        {
            Assert.Equal(ErrCode.Ok, Login("equip_level_cap"));
            int sword = Index(Sword);
            // Only the server's copy is set to the limit; even 10 stones are then refused.
            ServerAccount.Player.GetItem(sword).GetParam<ItemParamEquip>().Level = EquipUpgradeManager.Instance.GetUpgradeInfo(1).LevelLimit;
            var request = new PlayerEquipLevelUpRequest { EquipIndex = sword, Materials = new Dictionary<int, int> { { Index(StrengthenMat), 10 } } };

            Assert.Equal(ErrCode.PLAYER_EQUIP_LEVEL_OVER_UPPER_LIMIT, Rpc(ReqType.PLAYER_EQUIP_LEVEL_UP, request));
        }

        [Fact]
        public void UpgradeAboveTheJingjieIsRefused()
        {
            Assert.Equal(ErrCode.Ok, Login("equip_upgrade_jingjie"));
            // The refine sand is given so the missing jingjie is the only cause of the refusal.
            Give((RefineSand, 1));

            Assert.Equal(ErrCode.PLAYER_JINGJIE_NOT_ENOUGH, Rpc(ReqType.PLAYER_EQUIP_UPGRADE, new IntData { Val = Index(Sword) }));
        }

        [Fact]
        public void RefineTakesACopyAndTheMoneyAndRaisesOneProp()
        {
            Assert.Equal(ErrCode.Ok, Login("equip_refine"));
            Give((Blade, 1), (Blade, 1));
            List<int> blades = Me.FindItemById(Blade);
            // The first copy is the one refined; the second is its material and must leave the
            // bag.
            int blade = blades[0], copy = blades[1];
            List<int> propIndex = null;

            OperPlayerEquipRefine.DoOperation(blade, new List<int> { copy }, p => propIndex = p);
            PumpUntil(() => propIndex != null);

            // One prop index back means exactly one prop was raised.
            Assert.Single(propIndex);
            Assert.Equal(1, Param(blade).GetRefineTimes());
            Assert.Equal(1, ServerAccount.Player.GetItem(blade).GetParam<ItemParamEquip>().GetRefineTimes());
            Assert.False(Me.HasItemByIndex(copy));
            // The check expects the account to start with 1000 money and lose refine row 1's
            // Money.
            Assert.Equal(1000 - EquipRefineManager.Instance.GetRefineInfo(1).Money, Me.GetItemAmount(Const.MoneyId));
        }

        [Fact]
        public void RefineBeyondTheRanksTimesIsRefused()
        {
            Assert.Equal(ErrCode.Ok, Login("equip_refine_cap"));
            int times = Formula.GetPlayerEquipMaxRefineTimes(ItemManager.Instance.GetInfo(Blade).Rank);
            // times + 2 more blades give at least times + 1 materials after blades[0], one past
            // the rank's cap.
            Give(Enumerable.Repeat((Blade, 1), times + 2).ToArray());
            List<int> blades = Me.FindItemById(Blade);
            var request = new PlayerEquipRefineRequest { EquipIndex = blades[0], MaterialsIndex = blades.Skip(1).ToList() };

            Assert.Equal(ErrCode.PLAYER_EQUIP_REFINE_OVER_UPPER_LIMIT, Rpc(ReqType.PLAYER_EQUIP_REFINE, request));
        }

        [Fact]
        public void SplitGivesBackTheMaterialsThroughTheAward()
        {
            Assert.Equal(ErrCode.Ok, Login("equip_split"));
            int sword = Index(Sword);
            int? result = null;
            SourceOperate? source = null;
            // Keeps the source of the latest money change only; changes to other items leave it as
            // it was.
            Me.OnItemCountUpdate += (index, id, pre, count, data) => source = id == Const.MoneyId ? data.SourceOperate : source;

            OperPlayerItemSplit.DoOperation(new Dictionary<int, int> { { sword, 1 } }, ec => result = ec);
            PumpUntil(() => result != null);

            Assert.Equal(ErrCode.Ok, result);
            Assert.False(Me.HasItemByIndex(sword));
            Assert.False(ServerAccount.Player.HasItemByIndex(sword));
            // Money rises by exactly the split formula's money entry for the sword.
            Assert.Equal(1000 + ItemSplitManager.Instance.GetFormula(Sword).Materials[Const.MoneyId], Me.GetItemAmount(Const.MoneyId));
            Assert.Equal(SourceOperate.ItemSplit, source);
        }
    }
}
