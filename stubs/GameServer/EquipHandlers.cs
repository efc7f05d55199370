// Stand-in for the game's server: the equipment requests. Wear / take off (2029/2030) with
// EquipManager.CanEquip and Player.WearEquip/TakeoffEquip; level up (2032) with the material exp of
// EquipLevelUpManager and ItemParamEquip.CalcNextLevelAndExp, below the LevelLimit of the UpgradeLevel;
// upgrade (2033) with EquipUpgradeManager's materials for the next UpgradeLevel, up to
// Formula.PlayerEquipMaxUpgradeLevel and no higher than the jingjie (as the client's panel shows it);
// refine (2034) with other copies of the same equipment and EquipRefineManager's money, up to
// Formula.GetPlayerEquipMaxRefineTimes; split (2020) gives back what ItemSplitManager.SplitItem names.
// Left out: how the original picks the refined prop (here one at random per material); an equip level
// gate on upgrade (only the client's red dot has one).
using System.Collections.Generic;
using System.Linq;
using Common;

namespace GameServer
{
    public partial class Server
    {
        partial void AddEquipHandlers()
        {
            myHandlers.Add(ReqType.PLAYER_WEAR_EQUIP, WearEquip);
            myHandlers.Add(ReqType.PLAYER_TAKE_OFF_EQUIP, TakeOffEquip);
            myHandlers.Add(ReqType.PLAYER_EQUIP_LEVEL_UP, EquipLevelUp);
            myHandlers.Add(ReqType.PLAYER_EQUIP_UPGRADE, EquipUpgrade);
            myHandlers.Add(ReqType.PLAYER_EQUIP_REFINE, EquipRefine);
            myHandlers.Add(ReqType.PLAYER_ITEM_SPLIT, ItemSplit);
        }

        /// <summary>扣掉物品（索引→数量）；回应让客户端同样扣掉</summary>
        static PlayerRemoveItemsResponse ConsumeItems(Player player, Dictionary<int, int> items, SourceOperate operate)
        {
            PlayerRemoveItemsResponse response = new PlayerRemoveItemsResponse();
            response.Items = items;
            response.SourceData = Awards.Source(operate);
            player.RemoveItemByIndex(items, response.SourceData);
            return response;
        }

        /// <summary>物品 id→数量 换成 索引→数量（可叠加的物品只占一个索引）</summary>
        static Dictionary<int, int> IndexCounts(Player player, Dictionary<int, int> items)
        {
            return items.ToDictionary(pair => player.GetItemById(pair.Key).ItemIndex, pair => pair.Value);
        }

        int WearEquip(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerWearEquipRequest request = (PlayerWearEquipRequest)data;
            Player player = connection.Account.Player;
            ItemData item = player.GetItem(request.Index);
            if (item == null)
            {
                return ErrCode.PLAYER_ITEM_NOT_EXIST;
            }
            int errCode = EquipManager.Instance.CanEquip(player.Profession, item.Info.ItemType, request.EquipPos);
            if (errCode == ErrCode.Ok)
            {
                player.WearEquip(request.EquipPos, request.Index);
            }
            return errCode;
        }

        int TakeOffEquip(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            bool done = connection.Account.Player.TakeoffEquip(((PlayerTakeOffEquipRequest)data).EquipPos);
            return done ? ErrCode.Ok : ErrCode.PLAYER_ITEM_NOT_EXIST;
        }

        int EquipLevelUp(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerEquipLevelUpRequest request = (PlayerEquipLevelUpRequest)data;
            Player player = connection.Account.Player;
            ItemParamEquip param = player.GetItem(request.EquipIndex)?.GetParam<ItemParamEquip>();
            Dictionary<int, int> materials = request.Materials ?? new Dictionary<int, int>();
            if (param == null || !player.HasItemsByIndex(materials))
            {
                return ErrCode.PLAYER_ITEM_NOT_EXIST;
            }
            if (param.Level >= EquipUpgradeManager.Instance.GetUpgradeInfo(param.UpgradeLevel).LevelLimit)
            {
                return ErrCode.PLAYER_EQUIP_LEVEL_OVER_UPPER_LIMIT;
            }
            (int level, int exp) = param.CalcNextLevelAndExp(EquipLevelUpManager.Instance.CalcLevelMatAddExp(player, materials));
            if (level == param.Level)
            {
                return ErrCode.PLAYER_EQUIP_LEVEL_UP_MATERIAL_NOT_ENOUGH;
            }
            PlayerEquipLevelUpResponse levelUpResponse = new PlayerEquipLevelUpResponse();
            levelUpResponse.RemoveItems = ConsumeItems(player, materials, SourceOperate.EquipLevelUp);
            levelUpResponse.Level = param.Level = level;
            levelUpResponse.Exp = param.Exp = exp;
            response = levelUpResponse;
            return ErrCode.Ok;
        }

        int EquipUpgrade(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            Player player = connection.Account.Player;
            ItemData item = player.GetItem(((IntData)data).Val);
            ItemParamEquip param = item?.GetParam<ItemParamEquip>();
            if (param == null)
            {
                return ErrCode.PLAYER_ITEM_NOT_EXIST;
            }
            EquipUpgradeMatInfo matInfo = EquipUpgradeManager.Instance.GetUpgradeMatInfo(item.Id, param.UpgradeLevel + 1);
            if (param.UpgradeLevel >= Formula.PlayerEquipMaxUpgradeLevel || matInfo == null)
            {
                return ErrCode.PLAYER_EQUIP_RANK_OVER_UPPER_LIMIT;
            }
            if (param.UpgradeLevel + 1 > (int)player.Jingjie)
            {
                return ErrCode.PLAYER_JINGJIE_NOT_ENOUGH;
            }
            if (!player.HasItems(matInfo.Items))
            {
                return ErrCode.PLAYER_ITEM_NOT_ENOUGH;
            }
            response = ConsumeItems(player, IndexCounts(player, matInfo.Items), SourceOperate.EquipUpgrade);
            param.UpgradeLevel += 1;
            return ErrCode.Ok;
        }

        int EquipRefine(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            PlayerEquipRefineRequest request = (PlayerEquipRefineRequest)data;
            Player player = connection.Account.Player;
            ItemData item = player.GetItem(request.EquipIndex);
            ItemParamEquip param = item?.GetParam<ItemParamEquip>();
            if (param == null)
            {
                return ErrCode.PLAYER_ITEM_NOT_EXIST;
            }
            if (!EquipManager.Instance.GetInfo(item.Id).CanRefine)
            {
                return ErrCode.PLAYER_EQUIP_CAN_NOT_REFINE;
            }
            List<int> materials = request.MaterialsIndex ?? new List<int>();
            if (materials.Count == 0)
            {
                return ErrCode.PLAYER_EQUIP_REFINE_MATERIAL_NOT_ENOUGH;
            }
            // 材料是同一法宝的别的几件
            if (materials.Any(index => index == item.ItemIndex || player.GetItem(index)?.Id != item.Id))
            {
                return ErrCode.PLAYER_EQUIP_REFINE_MATERIAL_ERROR;
            }
            if (param.GetRefineTimes() + materials.Count > Formula.GetPlayerEquipMaxRefineTimes(item.Info.Rank))
            {
                return ErrCode.PLAYER_EQUIP_REFINE_OVER_UPPER_LIMIT;
            }
            // 花费按面板所示：本次洗练的下一次数
            int money = EquipRefineManager.Instance.GetRefineInfo(param.GetRefineTimes() + 1).Money;
            if (!player.HasItem(Const.MoneyId, money))
            {
                return ErrCode.PLAYER_MONEY_NOT_ENOUGH;
            }
            Dictionary<int, int> cost = IndexCounts(player, new Dictionary<int, int> { { Const.MoneyId, money } });
            materials.ForEach(index => cost.Add(index, 1));
            PlayerEquipRefineResponse refineResponse = new PlayerEquipRefineResponse();
            refineResponse.RemoveItems = ConsumeItems(player, cost, SourceOperate.EquipRefine);
            refineResponse.PropIndex = materials.Select(index => RandomUtils.Range(0, param.RefineLevel.Count)).ToList();
            refineResponse.PropIndex.ForEach(index => ++param.RefineLevel[index]);
            response = refineResponse;
            return ErrCode.Ok;
        }

        int ItemSplit(Connection connection, MySerializable data, out MySerializable response)
        {
            response = null;
            Dictionary<int, int> items = ((PlayerItemSplitRequest)data).ItemIndexDict;
            Player player = connection.Account.Player;
            if (!player.HasItemsByIndex(items))
            {
                return ErrCode.PLAYER_ITEM_NOT_EXIST;
            }
            Dictionary<int, int> materials = new Dictionary<int, int>();
            foreach (KeyValuePair<int, int> pair in items)
            {
                Dictionary<int, int> split = ItemSplitManager.Instance.SplitItem(player.GetItem(pair.Key));
                if (split == null)
                {
                    return ErrCode.PLAYER_ITEM_ID_WRONG;
                }
                foreach (KeyValuePair<int, int> material in split)
                {
                    materials.TryGetValue(material.Key, out int count);
                    materials[material.Key] = count + material.Value * pair.Value;
                }
            }
            // 客户端自己扣掉拆的物品
            AwardSourceData source = Awards.Source(SourceOperate.ItemSplit);
            player.RemoveItemByIndex(items, source);
            Awards.Give(connection.Account, materials, source);
            return ErrCode.Ok;
        }
    }
}
