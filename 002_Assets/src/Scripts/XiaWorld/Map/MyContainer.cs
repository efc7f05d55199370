/*
 * Mirrors a data container as scene GameObjects, with myEntityDict mapping each entity id to its
 * MyEntity. Init creates every entity first, initializes the root before the rest, then raises
 * OnEntityAdd for each. Afterwards the container's events drive it: entities that start later are
 * created and initialized, and dropped ones are removed. Removal sends OnFadeOut and waits the
 * entity's fade-out time. It then sends OnBeforeRemove and OnRemove, takes the entity out of the
 * dictionary, destroys its GameObject and raises OnEntityRemove with the id.
 */
using System.Collections;
using System.Collections.Generic;

using Common;

using UnityEngine;

public class MyContainer : MonoBehaviour
{
    public delegate void EntityDel(MyEntity entity);
    public delegate void EntityIdDel(int id);

    public Common.EcContainer Container;
    public Dictionary<int, MyEntity> myEntityDict = new Dictionary<int, MyEntity>();
    public Transform myEntitySlot;

    public MyEntity myRootEntity;

    public event EntityDel OnEntityAdd;
    public event EntityIdDel OnEntityRemove;

    public long Id
    {
        get
        {
            return Container.Id;
        }
    }

    public int ClassId
    {
        get
        {
            return Container.ClassId;
        }
    }

    public ContainerInfo Info
    {
        get
        {
            return Container.Info;
        }
    }

    public void Init(Common.EcContainer container)
    {
        this.Container = container;
        this.Container.OnEntityStart += this.Container_OnEntityStart;
        this.Container.OnEntityRemove += this.Container_OnEntityRemove;
        foreach (var pair in this.Container.EntityDict)
        {
            this.CreateMyEntity(pair.Value, false);
        }

        // Every entity exists before any is initialized, so GetEntity finds all of them during
        // Init; the root goes first.
        this.myRootEntity = this.GetEntity(this.Container.RootEntity.Id);
        this.myRootEntity.Init();
        foreach (var pair in this.myEntityDict)
        {
            if (pair.Key == this.myRootEntity.Id)
            {
                continue;
            }

            pair.Value.Init();
        }

        foreach (var pair in this.myEntityDict)
        {
            // Each announcement is wrapped, so an exception for one entity is logged and the loop
            // moves on to the next.
            try
            {
                this.OnEntityAdd?.Invoke(pair.Value);
            }
            catch (System.Exception ex)
            {
                LogUtils.Exception(string.Format("OnEntityAdd exception, classId:{0} id:{1}", pair.Value.ClassId, pair.Value.Id), ex);
            }
        }
    }

    private void OnDestroy()
    {
        if (this.Container != null)
        {
            this.Container.OnEntityStart -= this.Container_OnEntityStart;
            this.Container.OnEntityRemove -= this.Container_OnEntityRemove;
        }

        this.myEntityDict.Clear();
        this.myRootEntity = null;
        this.OnEntityAdd = null;
        this.OnEntityRemove = null;
    }

    private void Container_OnEntityRemove(EcEntity entity, MySerializable userData, bool notifyClient)
    {
        MyEntity myEnt = this.GetEntity(entity.Id);
        if (myEnt == null)
        {
            return;
        }

        this.RemoveEntity(myEnt, myEnt.myFadeOutTime);
    }

    /// <summary>
    /// Returns the coroutine, so a caller can wait for the delayed removal or stop it.
    /// </summary>
    public Coroutine RemoveEntity(MyEntity ent, float fadeoutTime)
    {
        return StartCoroutine(DelayRemoveEntity(ent, fadeoutTime));
    }

    private IEnumerator DelayRemoveEntity(MyEntity ent, float fadeoutTime)
    {
        ent.SendMessage("OnFadeOut", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(fadeoutTime);

        // Runs inside this container's coroutine, so if the container is destroyed during the
        // wait, this removal does not happen.
        this.RemoveEntity(ent);
    }

    public void RemoveEntity(MyEntity ent)
    {
        // OnBeforeRemove is sent while the entity is still in myEntityDict, and OnRemove after it
        // has been taken out. MyEntity turns OnRemove into its OnRemoveEvent.
        ent.SendMessage("OnBeforeRemove", SendMessageOptions.DontRequireReceiver);
        this.myEntityDict.Remove(ent.Id);
        ent.SendMessage("OnRemove", SendMessageOptions.DontRequireReceiver);
        // Destroy takes effect at the end of the frame, so the GameObject still exists when
        // OnEntityRemove fires.
        UnityEngine.Object.Destroy(ent.gameObject);
        if (this.OnEntityRemove != null)
        {
            this.OnEntityRemove(ent.Id);
        }
    }

    private void Container_OnEntityStart(EcEntity entity, bool newEntity)
    {
        LogUtils.Warn(string.Format("Container_OnEntityAdd id:{0} classId:{1}", entity.Id, entity.ClassId));
        var ent = this.CreateMyEntity(entity, newEntity);
        ent.Init();
        try
        {
            this.OnEntityAdd?.Invoke(ent);
        }
        catch (System.Exception ex)
        {
            LogUtils.Exception(string.Format("OnEntityAdd exception, classId:{0} id:{1}", entity.ClassId, entity.Id), ex);
        }
    }

    public MyEntity CreateMyEntity(EcEntity entity, bool newEntity)
    {
        MyEntity myEntity;
        // A positive ClassId loads a prefab through ResourceManager. Otherwise an empty GameObject
        // is built and given the MyComponent type mapped to each data component; data types with
        // no mapping are skipped.
        if (entity.ClassId > 0)
        {
            myEntity = ResourceManager.Instance.LoadEntity(entity.ClassId, myEntitySlot).GetComponent<MyEntity>();
        }
        else
        {
            var go = new GameObject(string.Format("entity_{0}_{1}", entity.Id, entity.ClassId));
            go.transform.SetParent(myEntitySlot);
            myEntity = go.AddComponent<MyEntity>();
            foreach (EcComponent ec in entity.ComponentList)
            {
                var comp = MyComponentTypeManager.Instance.GetMyComponentType(ec.GetType());
                if (comp == null)
                {
                    continue;
                }

                go.AddComponent(comp);
            }
        }

        // Bind runs after all components are attached, so each one can fetch its data component.
        myEntity.Bind(this, entity, newEntity);

        // Dictionary.Add throws ArgumentException if this id is already registered.
        this.myEntityDict.Add(entity.Id, myEntity);
        return myEntity;
    }

    public MyEntity GetEntity(int id)
    {
        MyEntity ent;
        // Returns null for an unknown id.
        this.myEntityDict.TryGetValue(id, out ent);
        return ent;
    }
}
