/*
 * Item info window. Init stores the item id and required count, fills in the icon, name, type and
 * description, and turns on the object group matching the item's quality. It then rebuilds the
 * list of ways to get the item, one ItemInfoDialogItem row per entry, passing itself so each row
 * can read myItemId.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class ItemInfoDialog : UIView
{
    public Image myIcon;
    public Text myNameText;
    public Text myTypeText;
    public Text myDescText;

    public GameObject myGetPrefab;
    public Transform myGetSlot;

    public int myItemId;
    public int myRequireCount;

    [System.Serializable]
    public class GameObjectList
    {
        public List<GameObject> myObjs;
    }

    public List<GameObjectList> myQualityObjs;

    public void Init(int itemId, int requireCount = 0)
    {
        myItemId = itemId;
        myRequireCount = requireCount;

        var info = ItemManager.Instance.GetInfo(itemId);
        myIcon.sprite = ResourceManager.Instance.LoadSprite(info.Icon);
        myNameText.text = Formula.GetItemName(itemId);
        myTypeText.text = Formula.GetItemTypeText(info.ItemType);
        myDescText.text = Formula.GetItemDesc(itemId);

        // Each myQualityObjs entry is a group; only the group whose index equals the quality value
        // turns on, so quality 1 activates group 1 and deactivates every other group.
        for (int i = 0; i < myQualityObjs.Count; i++)
        {
            foreach (var item in myQualityObjs[i].myObjs)
            {
                item.SetActive((int)(info.Quality) == i);
            }
        }

        var getInfo = ItemGetManager.Instance.GetInfo(itemId);
        // Old rows are cleared before rebuilding; an item with no get info leaves the list empty.
        UIUtils.DestroyActivedChildren(myGetSlot);
        if (getInfo != null)
        {
            foreach (var item in getInfo.ItemGetList)
            {
                var go = UIUtils.Instantiate(myGetPrefab, myGetSlot);
                go.SetActive(true);
                var script = go.GetComponent<ItemInfoDialogItem>();
                script.Init(item.Key, item.Value, this);
            }
        }
    }
}
