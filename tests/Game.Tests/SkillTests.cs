using Common;
using Xunit;

namespace Game.Tests
{
    /// <summary>The skill panels' Oper calls against the stand-in server.</summary>
    [Collection("Network")]
    public class SkillTests : ServerTestBase
    {
        /// <summary>
        /// These are item ids. Slash is owned after login, while SwordQi is owned only once merged.
        /// </summary>
        const int Slash = 1111, SwordQi = 1112;

        static Player Me => MeManager.MainPlayer;

        /// <summary>
        /// A skill's pieces have the skill id moved by SKILL_PIECE_OFFSET.
        /// </summary>
        static int Piece(int skillId) => skillId + SkillManager.SKILL_PIECE_OFFSET;

        [Fact]
        public void EquipAndTakeOffASkill()
        {
            Assert.Equal(ErrCode.Ok, Login("skill_equip"));
            // Equipping takes the skill's item index, not its id.
            int slash = Me.GetItemById(Slash).ItemIndex;
            bool done = false;

            // The callback only signals completion, so the slot is read back from both players.
            OperPlayerEquipSkill.DoOperation(ItemType.ActiveSkill, 3, slash, () => done = true);
            PumpUntil(() => done);
            Assert.Equal(slash, Me.GetSkill(ItemType.ActiveSkill, 3));
            Assert.Equal(slash, ServerAccount.Player.GetSkill(ItemType.ActiveSkill, 3));

            done = false;
            OperPlayerTakeOffSkill.DoOperation(ItemType.ActiveSkill, 3, () => done = true);
            PumpUntil(() => done);
            Assert.Equal(0, Me.GetSkill(ItemType.ActiveSkill, 3));
            Assert.Equal(0, ServerAccount.Player.GetSkill(ItemType.ActiveSkill, 3));
        }

        [Fact]
        public void ASlotPastTheSlotCountIsRefused()
        {
            Assert.Equal(ErrCode.Ok, Login("skill_slot"));
            // A slot equal to the count is refused. Rpc returns the error code that the Oper
            // callbacks drop.
            int slots = Formula.CalcPlayerSkillSlotsCount(ItemType.ActiveSkill);
            var request = new PlayerEquipSkillRequest { SkillKind = ItemType.ActiveSkill, Slot = slots, Index = Me.GetItemById(Slash).ItemIndex };

            Assert.Equal(ErrCode.PLAYER_SKILL_SKILL_SLOT_NOT_EXIST, Rpc(ReqType.PLAYER_EQUIP_SKILL, request));
        }

        [Fact]
        public void LevelUpPaysGanwu()
        {
            Assert.Equal(ErrCode.Ok, Login("skill_level"));
            Give((Const.GanwuId, 100));
            // This is the Ganwu price of going from level 1 to 2. With a cost of 30, for example,
            // the 100 given would leave 70 on both sides.
            int cost = LevelExpManager.Instance.GetLevelUpExp((int)Domain.Level, 1);
            bool done = false;

            OperPlayerSkillLevelUp.DoOperation(Slash, () => done = true);
            PumpUntil(() => done);

            Assert.Equal(2, Me.GetPlayerSkillData(Slash).Level);
            Assert.Equal(100 - cost, Me.GetItemAmount(Const.GanwuId));
            Assert.Equal(100 - cost, ServerAccount.Player.GetItemAmount(Const.GanwuId));
        }

        [Fact]
        public void LevelUpStopsAtTheJingjiesSkillLevelLimit()
        {
            Assert.Equal(ErrCode.Ok, Login("skill_level_cap"));
            Give((Const.GanwuId, 10000));
            // The level is set on the server only, so the client still offers the level-up. The
            // request goes through Rpc to read the refusal.
            ServerAccount.Player.GetPlayerSkillData(Slash).Level = PlayerJingjieManager.Instance.GetInfo(Jingjie.Duanti).SkillLevelLimit;

            Assert.Equal(ErrCode.PLAYER_SKILL_LEVEL_OVER_UPPER_LIMIT, Rpc(ReqType.PLAYER_SKILL_LEVEL_UP, new PlayerSkillLevelUpRequest { SkillId = Slash }));
        }

        [Fact]
        public void RankUpPaysThePieces()
        {
            Assert.Equal(ErrCode.Ok, Login("skill_rank"));
            // The rank one step up and its piece price. Exactly that many pieces are given, so the
            // rank-up leaves none.
            int rank = Formula.CalcPlayerSkillNextRank(Me.GetPlayerSkillData(Slash).Rank);
            int pieces = SkillRankManager.Instance.GetInfo(rank).Piece;
            Give((Piece(Slash), pieces));
            bool done = false;

            OperPlayerSkillRankUp.DoOperation(Slash, () => done = true);
            PumpUntil(() => done);

            Assert.Equal(rank, Me.GetPlayerSkillData(Slash).Rank);
            Assert.Equal(0, Me.GetItemAmount(Piece(Slash)));
            Assert.Equal(0, ServerAccount.Player.GetItemAmount(Piece(Slash)));
        }

        [Fact]
        public void MergeTurnsPiecesIntoTheSkill()
        {
            Assert.Equal(ErrCode.Ok, Login("skill_merge"));
            // Enough pieces to merge SwordQi at the rank that its item info gives it.
            Give((Piece(SwordQi), SkillRankManager.Instance.GetInfo(ItemManager.Instance.GetInfo(SwordQi).Rank).Piece));
            int? result = null;
            SourceOperate? source = null;
            // Keeps the source of the latest count update for SwordQi itself and ignores other
            // items, such as the pieces being spent.
            Me.OnItemCountUpdate += (index, id, pre, count, data) => source = id == SwordQi ? data.SourceOperate : source;

            OperPlayerSkillMerge.DoOperation(SwordQi, ec => result = ec);
            PumpUntil(() => result != null);

            Assert.Equal(ErrCode.Ok, result);
            Assert.Equal(ItemManager.Instance.GetInfo(SwordQi).Rank, Me.GetPlayerSkillData(SwordQi).Rank);
            Assert.Equal(0, Me.GetItemAmount(Piece(SwordQi)));
            Assert.Equal(SourceOperate.SkillMerge, source);
        }

        [Fact]
        public void MergingASkillAlreadyOwnedIsRefused()
        {
            Assert.Equal(ErrCode.Ok, Login("skill_merge_owned"));
            Give((Piece(Slash), 100));
            int? result = null;

            // Slash is owned from login, so the merge is refused and the 100 pieces stay on both
            // sides.
            OperPlayerSkillMerge.DoOperation(Slash, ec => result = ec);
            PumpUntil(() => result != null);

            Assert.Equal(ErrCode.PLAYER_SKILL_ALREADY_HAVE, result);
            Assert.Equal(100, Me.GetItemAmount(Piece(Slash)));
            Assert.Equal(100, ServerAccount.Player.GetItemAmount(Piece(Slash)));
        }
    }
}
