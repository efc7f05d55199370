/*
 * Asks the server to refine the equipment at itemIndex using the listed materials. On error code 0
 * it removes the consumed items and raises refine levels locally; on any other code nothing
 * changes and the callback is skipped.
 */
using System;
using System.Collections.Generic;
using Common;

public class OperPlayerEquipRefine
{
    public static void DoOperation(int itemIndex, List<int> materialIndex, Action<List<int>> callback)
    {
        PlayerEquipRefineRequest request = new PlayerEquipRefineRequest();
        request.EquipIndex = itemIndex;
        request.MaterialsIndex = materialIndex;
        MyNetwork.Instance.PlayerRPC<PlayerEquipRefineRequest>(ReqType.PLAYER_EQUIP_REFINE, request, (date, eData) =>
        {
            if (eData == 0)
            {
                PlayerEquipRefineResponse response = date as PlayerEquipRefineResponse;
                MeManager.MainPlayer.RemoveItemByIndex(response.RemoveItems.Items, response.RemoveItems.SourceData);
                ItemParamEquip param = MeManager.MainPlayer.GetItem(itemIndex).GetParam<ItemParamEquip>();
                // Each listed property index gains one level per occurrence. For example,
                // PropIndex [0, 2, 2] raises slot 0 by 1 and slot 2 by 2.
                foreach (int index in response.PropIndex)
                {
                    ++param.RefineLevel[index];
                }
                MeManager.MainPlayer.FireEquipRefine(itemIndex);
                if (callback != null)
                {
                    callback(response.PropIndex);
                }
            }
        });
    }
}
