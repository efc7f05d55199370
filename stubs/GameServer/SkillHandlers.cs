// Stand-in for the game's server: the skill requests. Equip / take off (2027/2028) within the slot counts of
// Formula.CalcPlayerSkillSlotsCount, with Player.EquipSkill/TakeOffSkill; level up (2024) pays the Ganwu of
// LevelExpManager's skill column (Domain.Level), up to the jingjie's SkillLevelLimit and
// Formula.PlayerSkillMaxLevel; rank up (2023) pays the pieces that SkillRankManager names for
// Formula.CalcPlayerSkillNextRank (no rank past Formula.MaxRank or the table); merge (2025) turns the pieces of
// a skill the player lacks into the skill (PLAYER_AWARD, SkillMerge; params by SkillInfo.GenerateItemParams).
// Left out: no rule here is missing from Common; the stand-in adds only the checks that pick the refusal codes.
using System;
using System.Collections.Generic;
using Common;

namespace GameServer
{
    public partial class Server
    {
        partial void AddSkillHandlers()
        {
            myHandlers.Add(ReqType.PLAYER_EQUIP_SKILL, EquipSkill);
            myHandlers.Add(ReqType.PLAYER_TAKE_OFF_SKILL, TakeOffSkill);
            myHandlers.Add(ReqType.PLAYER_SKILL_LEVEL_UP, SkillLevelUp);
            myHandlers.Add(ReqType.PLAYER_SKILL_RANK_UP, SkillRankUp);
            myHandlers.Add(ReqType.PLAYER_SKILL_MERGE, SkillMerge);
        }

        int EquipSkill(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerEquipSkillRequest request = (PlayerEquipSkillRequest)data;
            Player player = connection.Account.Player;
            if (request.Slot < 0 || request.Slot >= Formula.CalcPlayerSkillSlotsCount(request.SkillKind))
            {
                return ErrCode.PLAYER_SKILL_SKILL_SLOT_NOT_EXIST;
            }
            ItemData item = player.GetItem(request.Index);
            if (item == null || item.Info.ItemType != request.SkillKind)
            {
                return ErrCode.PLAYER_SKILL_NOT_EXIST;
            }
            player.EquipSkill(request.SkillKind, request.Slot, request.Index);
            return ErrCode.Ok;
        }

        int TakeOffSkill(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerTakeOffSkillRequest request = (PlayerTakeOffSkillRequest)data;
            bool done = connection.Account.Player.TakeOffSkill(request.SkillKind, request.Slot);
            return done ? ErrCode.Ok : ErrCode.PLAYER_SKILL_SKILL_SLOT_NOT_EXIST;
        }

        int SkillLevelUp(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            Player player = connection.Account.Player;
            ItemParamSkill param = player.GetPlayerSkillData(((PlayerSkillLevelUpRequest)data).SkillId);
            if (param == null)
            {
                return ErrCode.PLAYER_SKILL_NOT_EXIST;
            }
            if (param.Level >= Math.Min(PlayerJingjieManager.Instance.GetInfo(player.Jingjie).SkillLevelLimit, Formula.PlayerSkillMaxLevel))
            {
                return ErrCode.PLAYER_SKILL_LEVEL_OVER_UPPER_LIMIT;
            }
            int ganwu = LevelExpManager.Instance.GetLevelUpExp((int)Domain.Level, param.Level);
            if (!player.HasItem(Const.GanwuId, ganwu))
            {
                return ErrCode.PLAYER_GANWU_NOT_ENOUGH;
            }
            PlayerSkillLevelUpResponse levelUpResponse = new PlayerSkillLevelUpResponse();
            levelUpResponse.RemoveItems = ConsumeItems(player, IndexCounts(player, new Dictionary<int, int> { { Const.GanwuId, ganwu } }), SourceOperate.SkillLevelUp);
            levelUpResponse.Level = ++param.Level;
            response = levelUpResponse;
            return ErrCode.Ok;
        }

        int SkillRankUp(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            int skillId = ((IntData)data).Val;
            Player player = connection.Account.Player;
            ItemParamSkill param = player.GetPlayerSkillData(skillId);
            if (param == null)
            {
                return ErrCode.PLAYER_SKILL_NOT_EXIST;
            }
            int rank = Formula.CalcPlayerSkillNextRank(param.Rank);
            SkillRankInfo rankInfo = SkillRankManager.Instance.GetInfo(rank);
            if (param.Rank >= Formula.MaxRank || rankInfo == null)
            {
                return ErrCode.PLAYER_SKILL_RANK_OVER_UPPER_LIMIT;
            }
            Dictionary<int, int> pieces = new Dictionary<int, int> { { skillId + SkillManager.SKILL_PIECE_OFFSET, rankInfo.Piece } };
            if (!player.HasItems(pieces))
            {
                return ErrCode.PLAYER_SKILL_RANK_UP_PIECE_NOT_ENOUGH;
            }
            response = ConsumeItems(player, IndexCounts(player, pieces), SourceOperate.SkillRankUp);
            param.Rank = rank;
            return ErrCode.Ok;
        }

        int SkillMerge(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            int skillId = ((IntData)data).Val;
            Player player = connection.Account.Player;
            if (player.HasItem(skillId))
            {
                return ErrCode.PLAYER_SKILL_ALREADY_HAVE;
            }
            if (SkillManager.Instance.GetInfo(skillId) == null)
            {
                return ErrCode.PLAYER_SKILL_NOT_EXIST;
            }
            int piece = SkillRankManager.Instance.GetInfo(ItemManager.Instance.GetInfo(skillId).Rank).Piece;
            Dictionary<int, int> pieces = new Dictionary<int, int> { { skillId + SkillManager.SKILL_PIECE_OFFSET, piece } };
            if (!player.HasItems(pieces))
            {
                return ErrCode.PLAYER_SKILL_RANK_UP_PIECE_NOT_ENOUGH;
            }
            response = ConsumeItems(player, IndexCounts(player, pieces), SourceOperate.SkillMerge);
            Awards.Give(connection.Account, new Dictionary<int, int> { { skillId, 1 } }, Awards.Source(SourceOperate.SkillMerge));
            return ErrCode.Ok;
        }
    }
}
