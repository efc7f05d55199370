/*
 * Rebuilds the slot on each Init by clearing old children first. It then shows an icon with a
 * submit count, or the empty marker if the player has no item at that index.
 */
using Common;
using UnityEngine;

// 提交物品的格子：放玩家的一件物品（按物品索引），索引 0 为空格
public class PlayerSubmitItem : MonoBehaviour
{
    public Transform mySlot;
    public GameObject myEmptyObj;

    public void Init(int itemIndex, int count)
    {
        UIUtils.DestroyChildren(mySlot);
        ItemData data = MeManager.MainPlayer.GetItem(itemIndex);
        myEmptyObj.SetActive(data == null);
        if (data != null)
        {
            ItemIconManager.Instance.Instantiate(data, mySlot, false).SetBottomSubmitCount(count);
        }
    }
}
