/*
 * Factory for item icons. It picks a prefab, instantiates it under a slot, takes its ItemIcon
 * component (or a subclass) and calls Init. Regular icons match by item id first, then by item
 * type, then fall back to myDefPrefab. Model and award icons use their own type lists and
 * defaults. Each lookup uses paired lists: the key's index in one list selects the prefab at the
 * same index in the other, so each pair must stay aligned.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemIconManager : MonoBehaviour
{
    public static ItemIconManager Instance;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    // 默认预制
    public GameObject myDefPrefab;

    // 按物品ID分配预制
    public List<int> myIdList;
    public List<GameObject> myIdPrefabList;

    // 按物品类型分配预制
    public List<ItemType> myTypeList;
    public List<GameObject> myPrefabList;

    // 按物品模型类型分配预制
    public List<ItemType> myTypeModelList;
    public List<GameObject> myPrefabModelList;

    // 按物品类型分配预制（奖励图标）
    public List<ItemType> myTypeAwardList;
    public List<GameObject> myPrefabAwardList;

    // 默认预制（奖励图标）
    public GameObject myDefAwardPrefab;

    // 实例化物品图标
    public ItemIcon Instantiate(int classId, Transform slot, bool showRedPoint = true)
    {
        // The non-generic overloads forward to the generic ones with T as ItemIcon.
        return Instantiate<ItemIcon>(classId, slot, showRedPoint);
    }
    public ItemIcon Instantiate(ItemInfo info, Transform slot, bool showRedPoint = true)
    {
        return Instantiate<ItemIcon>(info, slot, showRedPoint);
    }
    public ItemIcon Instantiate(ItemData data, Transform slot, bool showRedPoint = true)
    {
        return Instantiate<ItemIcon>(data, slot, showRedPoint);
    }

    public T Instantiate<T>(int classId, Transform slot, bool showRedPoint = true) where T : ItemIcon
    {
        var info = ItemManager.Instance.GetInfo(classId);
        // A missing info is logged with the id and still passed on to the next overload.
        if(info == null)
        {
            LogUtils.Error("info == null, id: " + classId);
        }
        return Instantiate<T>(info, slot, showRedPoint);
    }
    public T Instantiate<T>(ItemInfo info, Transform slot, bool showRedPoint = true) where T : ItemIcon
    {
        var go = UIUtils.Instantiate(GetIconPrefab(info), slot);
        // The chosen prefab must carry a T component; calling the virtual Init runs any subclass
        // override.
        var icon = go.GetComponent<T>();
        icon.Init(info, showRedPoint);
        return icon;
    }
    public T Instantiate<T>(ItemData data, Transform slot, bool showRedPoint = true) where T : ItemIcon
    {
        var go = UIUtils.Instantiate(GetIconPrefab(data.Info), slot);
        var icon = go.GetComponent<T>();
        // The ItemData overload of Init keeps the data on the icon for the count helpers.
        icon.Init(data, showRedPoint);
        return icon;
    }

    public GameObject GetIconPrefab(ItemInfo info)
    {
        GameObject prefab;
        // An id match wins over a type match: an item listed in myIdList gets its own prefab even
        // if its type is also listed.
        var idIndex = myIdList.IndexOf(info.ClassId);
        if (idIndex >= 0)
        {
            prefab = myIdPrefabList[idIndex];
        }
        else
        {
            var typeIndex = myTypeList.IndexOf(info.ItemType);
            if (typeIndex < 0)
            {
                prefab = myDefPrefab;
            }
            else
            {
                prefab = myPrefabList[typeIndex];
            }
        }

        return prefab;
    }

    // 实例化模型类型的物品图标
    public ItemIcon InstantiateModel(int classId, Transform slot, bool showRedPoint = true)
    {
        var info = ItemManager.Instance.GetInfo(classId);
        return InstantiateModel(info, slot, showRedPoint);
    }
    public ItemIcon InstantiateModel(ItemInfo info, Transform slot, bool showRedPoint = true)
    {
        GameObject prefab;
        // Model icons skip the id lookup and fall back to the regular myDefPrefab, not the award
        // default.
        var typeIndex = myTypeModelList.IndexOf(info.ItemType);
        if (typeIndex < 0)
        {
            prefab = myDefPrefab;
        }
        else
        {
            prefab = myPrefabModelList[typeIndex];
        }

        var go = UIUtils.Instantiate(prefab, slot);
        var icon = go.GetComponent<ItemIcon>();
        icon.Init(info, showRedPoint);
        return icon;
    }

    // 实例化奖励的物品图标
    public ItemAwardIcon InstantiateAward(Transform slot, AwardData data)
    {
        // The award prefab is chosen by item type; the created ItemAwardIcon then builds its own
        // inner ItemIcon in its slot.
        var info = ItemManager.Instance.GetInfo(data.Id);

        GameObject prefab;
        var typeIndex = myTypeAwardList.IndexOf(info.ItemType);
        if (typeIndex < 0)
        {
            prefab = myDefAwardPrefab;
        }
        else
        {
            prefab = myPrefabAwardList[typeIndex];
        }

        var go = UIUtils.Instantiate(prefab, slot);
        var icon = go.GetComponent<ItemAwardIcon>();
        icon.Init(data);
        return icon;
    }
}
