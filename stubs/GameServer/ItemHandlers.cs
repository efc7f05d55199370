// Stand-in for the game's server: the item and player requests. Item merge (2019: ItemMergeManager's formula,
// Formula.MaxMergeAmountAtATime, FunctionLimitManager's gate, CalcCanMergeAmout), open chest (2005: the chest's
// ItemInfo.GetPrice per pull, each pull rolls the chest's RewardRules with Awards.Roll), jingjie upgrade
// (2004: PlayerJingjieManager's level limit and items), achievement reward (2036: AchievementInfo.GetState),
// change icon (2038) and name (2039: Formula.CheckNameLegal). Costs come back as PlayerRemoveItemsResponse
// (ConsumeItems of EquipHandlers.cs), products by PLAYER_AWARD; a level change is reported to the PlayerLevel tasks.
// Left out: ChestInfo.OpenCounts (no code reads it), opening RandomReward items (no request does it),
// any check of the icon (Common holds no list of icons).
using System.Collections.Generic;
using Common;

namespace GameServer
{
    public partial class Server
    {
        partial void AddItemHandlers()
        {
            myHandlers.Add(ReqType.PLAYER_ITEM_MERGE, ItemMerge);
            myHandlers.Add(ReqType.PLAYER_OPEN_CHEST, OpenChest);
            myHandlers.Add(ReqType.PLAYER_UPGRADE, PlayerUpgrade);
            myHandlers.Add(ReqType.PLAYER_GET_ACHIEVEMENT_REWARD, GetAchievementReward);
            myHandlers.Add(ReqType.PLAYER_CHANGE_ICON, ChangeIcon);
            myHandlers.Add(ReqType.PLAYER_CHANGE_NAME, ChangeName);
        }

        int ItemMerge(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerItemMergeRequest request = data as PlayerItemMergeRequest;
            if (request == null || request.Amount <= 0 || request.Amount > Formula.MaxMergeAmountAtATime)
            {
                return ErrCode.REQUEST_ERROR;
            }
            Dictionary<int, int> materials = ItemMergeManager.Instance.GetMaterials(request.ItemId, request.Amount);
            if (materials == null)
            {
                return ErrCode.PLAYER_ITEM_MERGE_FORMULA_NOT_EXIST;
            }
            Player player = connection.Account.Player;
            if (FunctionLimitManager.Instance.IsLimit(player, FunctionType.ItemMerge, request.ItemId))
            {
                return ErrCode.PLAYER_FUNCTION_LIMITED;
            }
            if (ItemMergeManager.Instance.CalcCanMergeAmout(player, request.ItemId) < request.Amount)
            {
                return ErrCode.PLAYER_ITEM_NOT_ENOUGH;
            }
            response = ConsumeItems(player, IndexCounts(player, materials), SourceOperate.ItemMerge);
            GiveItems(connection.Account, new Dictionary<int, int> { { request.ItemId, request.Amount } }, SourceOperate.ItemMerge);
            return ErrCode.Ok;
        }

        int OpenChest(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerOpenChestRequest request = data as PlayerOpenChestRequest;
            ChestInfo chest = request == null ? null : ChestManager.Instance.GetInfo(request.ChestId);
            if (chest == null || request.OpenCount <= 0 || request.OpenCount > Const.OPEN_CHEST_MAX_COUNT || chest.ItemInfo.GetPrice(request.CostItemId) <= 0)
            {
                return ErrCode.REQUEST_ERROR;
            }
            Player player = connection.Account.Player;
            Dictionary<int, int> cost = new Dictionary<int, int> { { request.CostItemId, chest.ItemInfo.GetPrice(request.CostItemId) * request.OpenCount } };
            if (!player.HasItems(cost))
            {
                // 客户端同样当作物品不足（ui_common_item_not_enough）
                return ErrCode.PLAYER_ITEM_NOT_ENOUGH;
            }
            response = ConsumeItems(player, IndexCounts(player, cost), SourceOperate.OpenChest);
            List<KeyValuePair<int, int>> loot = new List<KeyValuePair<int, int>>();
            for (int i = 0; i < request.OpenCount; i++)
            {
                loot.AddRange(Awards.Roll(player, chest.RewardRules));
            }
            GiveItems(connection.Account, loot, SourceOperate.OpenChest);
            return ErrCode.Ok;
        }

        int PlayerUpgrade(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            Player player = connection.Account.Player;
            PlayerJingjieInfo next = player.Jingjie < Formula.PlayerMaxJingjie ? PlayerJingjieManager.Instance.GetInfo(player.Jingjie + 1) : null;
            if (next == null)
            {
                return ErrCode.REQUEST_ERROR;
            }
            if (player.Level < PlayerJingjieManager.Instance.GetInfo(player.Jingjie).LevelLimit)
            {
                return ErrCode.PLAYER_LEVEL_NOT_ENOUGH;
            }
            if (!player.HasItems(next.Items))
            {
                return ErrCode.PLAYER_ITEM_NOT_ENOUGH;
            }
            Dictionary<int, int> cost = new Dictionary<int, int>();
            foreach (KeyValuePair<int, int> item in next.Items)
            {
                // 0~100 扣固定量，101~200 扣 (数量-100)%
                cost.Add(item.Key, item.Value <= 100 ? item.Value : player.GetItemAmount(item.Key) * (item.Value - 100) / 100);
            }
            response = ConsumeItems(player, IndexCounts(player, cost), SourceOperate.PlayerUpgrade);
            int level = player.Level;
            // Jingjie 的 setter 在 Inited 之后才按新境界的上限刷新等级，同客户端
            player.ClientInit();
            player.Jingjie += 1;
            Awards.ReportLevel(connection.Account, level);
            return ErrCode.Ok;
        }

        int GetAchievementReward(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            IntData request = data as IntData;
            AchievementInfo info = request == null ? null : AchievementManager.Instance.GetInfo(request.Val);
            Player player = connection.Account.Player;
            if (info == null || info.GetState(player) != AchievementState.Completed)
            {
                return ErrCode.REQUEST_ERROR;
            }
            player.RecordAchievementReward(info.Id);
            GiveItems(connection.Account, info.Reward, SourceOperate.Achievement);
            return ErrCode.Ok;
        }

        int ChangeIcon(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            StringData request = data as StringData;
            if (request == null)
            {
                return ErrCode.REQUEST_ERROR;
            }
            connection.Account.Player.Icon = request.Val;
            return ErrCode.Ok;
        }

        int ChangeName(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            StringData request = data as StringData;
            int errCode = Formula.CheckNameLegal(request == null ? null : request.Val);
            if (errCode == ErrCode.Ok)
            {
                connection.Account.Player.Name = request.Val;
            }
            return errCode;
        }

        /// <summary>发奖（PLAYER_AWARD）</summary>
        static void GiveItems(Account account, IEnumerable<KeyValuePair<int, int>> items, SourceOperate operate)
        {
            Awards.Give(account, items, Awards.Source(operate));
        }
    }
}
