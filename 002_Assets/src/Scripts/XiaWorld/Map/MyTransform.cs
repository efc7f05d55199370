using Common;
using System;
using UnityEngine;

public class MyTransform : MyComponent<Common.TransformComponent, Common.EcComponentInfo>
{
    public event Action<MyTransform> OnPosUpdated;
    public event Action<MyTransform> OnRotUpdated;
    public event Action<MyTransform> OnScaleUpdated;

    private Coroutine myTurnCoro;

    public Vector3 Position
    {
        get
        {
            return transform.localPosition;
        }
        set
        {
            transform.localPosition = value;
            OnPosUpdated?.Invoke(this);
        }
    }

    public Quaternion Rotation
    {
        get
        {
            return transform.localRotation;
        }
        set
        {
            transform.localRotation = value;
            OnRotUpdated?.Invoke(this);
        }
    }

    public Vector3 Scale
    {
        get
        {
            return transform.localScale;
        }
        set
        {
            transform.localScale = value;
            OnScaleUpdated?.Invoke(this);
        }
    }

    protected override void InitImpl(bool newEntity)
    {
        if (myGridTransform == null)
        {
            this.Position = Component.Position;
            this.Rotation = Component.Rotation;
        }

        this.Scale = Component.Scale;
    }
}
