/*
 * Keeps a map from entity id to home furniture by listening to the map container's add and remove
 * events. Characters added to the home have their weapon taken off.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;

public class MyHome : MyComponent<HomeComponent, HomeComponentInfo>
{
    public Dictionary<int, MyHomeFurniture> myHomeFurnitures = new Dictionary<int, MyHomeFurniture>();

    protected override void Awake()
    {
        base.Awake();
        if(MapRoot.Instance != null)//这两句不能使用MyComponent的Container，Container的Awake晚于这里执行
        {
            MapRoot.Instance.myContainer.OnEntityAdd += MyContainer_OnEntityAdd;
            MapRoot.Instance.myContainer.OnEntityRemove += MyContainer_OnEntityRemove;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if(MapRoot.Instance != null)
        {
            MapRoot.Instance.myContainer.OnEntityAdd -= MyContainer_OnEntityAdd;
            MapRoot.Instance.myContainer.OnEntityRemove -= MyContainer_OnEntityRemove;
        }
    }

    private void MyContainer_OnEntityRemove(int id)
    {
        if(myHomeFurnitures.ContainsKey(id))
        {
            myHomeFurnitures.Remove(id);
        }
    }

    private void MyContainer_OnEntityAdd(MyEntity entity)
    {
        var furniture = entity.GetComponent<MyHomeFurniture>();
        if(furniture != null)
        {
            // Dictionary.Add throws if the same id is added twice without a removal in between.
            myHomeFurnitures.Add(entity.Id, furniture);
        }
        var character = entity.GetComponent<MyMapCharacter>();
        if (character != null)
        {
            // Assumes every MyMapCharacter entity also carries a MyEquipAgent.
            character.GetComponent<MyEquipAgent>().TakeoffWeapon();
        }
    }
}
