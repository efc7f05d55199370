/*
 * Non-generic base for map components that sit beside a MyEntity. myEntity finds the sibling
 * MyEntity on first use and caches it; myContainer, myTransform and myGridTransform read through
 * it. The virtual methods are empty defaults. MyEntity calls Bind on each of its MyComponents,
 * then later calls Init.
 */
using Common;

using UnityEngine;

public class MyComponent : MonoBehaviour
{
    protected MyEntity _myEntity;

    public MyEntity myEntity
    {
        get
        {
            if (_myEntity == null)
            {
                _myEntity = GetComponent<MyEntity>();
            }

            return _myEntity;
        }
    }

    public MyContainer myContainer
    {
        get
        {
            return myEntity.myContainer;
        }
    }

    public MyTransform myTransform
    {
        get
        {
            return myEntity.myTransform;
        }
    }

    public MyGridTransform myGridTransform
    {
        get
        {
            return myEntity.myGridTransform;
        }
    }

    public virtual void Bind()
    {
    }

    public virtual void Init(bool newEntity)
    {
    }

    public virtual EcComponentInfo GetEditorInfo()
    {
        return null;
    }

    public virtual void EnterEditorMode()
    {
    }

    public virtual void ExitEditorMode()
    {
    }

    public virtual bool GenerateFromScene()
    {
        return false;
    }

    public virtual EcComponent GetEcComponent()
    {
        return null;
    }
}
