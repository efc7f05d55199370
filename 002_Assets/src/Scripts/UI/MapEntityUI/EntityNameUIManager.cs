/*
 * Keeps one name label for each map entity that carries an EntityNameCfg. Init subscribes to the
 * map container's add and remove events, then replays add for every entity already present, so
 * entities spawned before and after both get labels. Labels are keyed by entity id in myUiDict and
 * destroyed on removal. OnUiAdd lets other handlers adjust each new label.
 */
using System.Collections.Generic;
using UnityEngine;

public class EntityNameUIManager : MapUIBase
{
    public enum NameUIType
    {
        Stage,
        Area,
        MonsterNormal,
        MonsterElite,
        MonsterBoss,
    }
    /// <summary>
    /// Parallel to myPrefabs: the prefab for a type sits at the same index as that type here.
    /// </summary>
    public List<NameUIType> myTypeList;
    public List<GameObject> myPrefabs;
    public GameObject myDefPrefab;
    public Transform mySlot;

    public event System.Action<EntityNameUI> OnUiAdd;
	public Dictionary<int, EntityNameUI> myUiDict = new Dictionary<int, EntityNameUI>();

    protected override void Init()
    {
        MapRoot.Instance.myContainer.OnEntityAdd += MyContainer_OnEntityAdd;
        MapRoot.Instance.myContainer.OnEntityRemove += MyContainer_OnEntityRemove;

        foreach (KeyValuePair<int, MyEntity> kvp in MapRoot.Instance.myContainer.myEntityDict)
        {
            MyContainer_OnEntityAdd(kvp.Value);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // MapRoot may already be gone during teardown, so unsubscribing is skipped in that case.
        if (MapRoot.Instance != null)
        {
            MapRoot.Instance.myContainer.OnEntityAdd -= MyContainer_OnEntityAdd;
            MapRoot.Instance.myContainer.OnEntityRemove -= MyContainer_OnEntityRemove;
        }
    }

    private void MyContainer_OnEntityRemove(int id)
    {
        if (!myUiDict.TryGetValue(id, out EntityNameUI ui))
        {
            return;
        }

        myUiDict.Remove(id);
        GameObject.Destroy(ui.gameObject);
    }

    private void MyContainer_OnEntityAdd(MyEntity entity)
    {
        EntityNameCfg cfg = entity.GetComponent<EntityNameCfg>();
        if (cfg == null)
        {
            return;
        }

        GameObject ui_prefab = GetPrefab(cfg);
        if (ui_prefab == null)
        {
            return;
        }

        GameObject go = UIUtils.Instantiate(ui_prefab, mySlot, false);
        EntityNameUI entity_ui = go.GetComponent<EntityNameUI>();
        entity_ui.Init(entity, cfg);
        go.SetActive(true);

        // Dictionary.Add throws if the same entity id is added twice without a removal in between.
        myUiDict.Add(entity.Id, entity_ui);

        OnUiAdd?.Invoke(entity_ui);
    }

    private GameObject GetPrefab(EntityNameCfg cfg)
    {
        int index = myTypeList.IndexOf(cfg.myUIType);
        if (index < 0)
        {
            // A type that is not listed falls back to myDefPrefab; if that is null too, no label
            // is made.
            return myDefPrefab;
        }

        return myPrefabs[index];
    }
}
