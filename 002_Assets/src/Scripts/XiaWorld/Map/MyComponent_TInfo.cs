/*
 * Typed base that links a Unity component to its data component T. Bind fetches T from the bound
 * entity; MyEntity does this before Init. Init wraps InitImpl, so an exception is logged with the
 * entity class and component type, and the entity's other components still initialize.
 */
using System;

using Common;

public class MyComponent<T, TInfo> : MyComponent where T : EcComponent where TInfo : EcComponentInfo
{
    public TInfo EditorInfo;
    public T Component;

    public override EcComponentInfo GetEditorInfo()
    {
        return EditorInfo;
    }

    public TInfo Info
    {
        get
        {
            // Casts the component's _Info to TInfo; an info object of another type throws
            // InvalidCastException.
            return (TInfo)Component._Info;
        }
    }

    public override EcComponent GetEcComponent()
    {
        return Component;
    }

    protected virtual void Awake()
    {
    }

    public override void Bind()
    {
        this.Component = myEntity.Entity.GetComponent<T>();
    }

    public override void Init(bool newEntity)
    {
        try
        {
            this.InitImpl(newEntity);
        }
        catch (Exception ex)
        {
            Common.LogUtils.Exception(string.Format("MyComponent init exception, EntityClassId:{0}, type:{1}", this.myEntity.Entity.ClassId, this.GetType().ToString()), ex);
        }
    }

    protected virtual void InitImpl(bool newEntity)
    {
    }

    protected virtual void OnDestroy()
    {
    }
}
