/*
 * Scene-side counterpart of one data entity, linking a GameObject to its EcEntity and container.
 * Bind stores the container, entity and new-entity flag, then binds every MyComponent on the
 * object. Init marks the entity as inited, initializes each component with the same flag and
 * raises OnInit. It also handles messages sent by MyContainer: OnRemove raises OnRemoveEvent, and
 * OnFadeOut plays myFadeOutPlayable on this object.
 */
using Common;

using UnityEngine;

public class MyEntity : MonoBehaviour
{
    public float myFadeOutTime;
    public GameObject myFadeOutPlayable;

    public MyContainer myContainer;
    public bool myInited { get; set; }
    public bool myNewEntity { get; set; }

    public Common.EcEntity Entity;

    private MyTransform _Transform;
    public MyTransform myTransform
    {
        get
        {
            if (_Transform == null)
            {
                // If the component is missing, the cache stays null and the lookup repeats on
                // every access.
                _Transform = GetComponent<MyTransform>();
            }

            return _Transform;
        }
    }

    private MyGridTransform _GridTransform;
    public MyGridTransform myGridTransform
    {
        get
        {
            if (_GridTransform == null)
            {
                _GridTransform = GetComponent<MyGridTransform>();
            }

            return _GridTransform;
        }
    }

    public event System.Action<bool> OnInit;
    public event System.Action<MyEntity> OnRemoveEvent;

    public int Id
    {
        get
        {
            return Entity.Id;
        }
    }

    public int ClassId
    {
        get
        {
            return Entity.ClassId;
        }
    }

    public void Bind(MyContainer container, EcEntity entity, bool newEntity)
    {
        this.myContainer = container;
        this.Entity = entity;
        myNewEntity = newEntity;

        foreach (var comp in GetComponents<MyComponent>())
        {
            comp.Bind();
        }
    }

    public void Init()
    {
        myInited = true;
        foreach (var comp in GetComponents<MyComponent>())
        {
            comp.Init(myNewEntity);
        }

        if (OnInit != null)
        {
            OnInit(myNewEntity);
        }
    }

    private void OnDestroy()
    {
        this.myContainer = null;
        this.OnInit = null;
        this.OnRemoveEvent = null;
    }

    private void OnRemove()
    {
        if (this.OnRemoveEvent != null)
        {
            this.OnRemoveEvent(this);
        }
    }

    private void OnFadeOut()
    {
        if (myFadeOutPlayable != null)
        {
            // The playable is attached to and positioned at this entity's own GameObject.
            MyPlayableUtility.PlayPlayable(myFadeOutPlayable, gameObject, gameObject);
        }
    }
}
