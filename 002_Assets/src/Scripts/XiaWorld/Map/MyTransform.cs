/*
 * Keeps an entity GameObject's local transform matched to its TransformComponent, and raises an
 * event on each write through Position, Rotation or Scale. Without a MyGridTransform, it copies
 * position and rotation at init and then follows the component's position changes in LateUpdate.
 * Scale is copied at init in every case.
 */
using Common;
using System;
using UnityEngine;

public class MyTransform : MyComponent<Common.TransformComponent, Common.EcComponentInfo>
{
    public event Action<MyTransform> OnPosUpdated;
    public event Action<MyTransform> OnRotUpdated;
    public event Action<MyTransform> OnScaleUpdated;

    private Coroutine myTurnCoro;
    /// <summary>
    /// Set by the component's position event and consumed in LateUpdate, so several changes in one
    /// frame become a single write of the final position.
    /// </summary>
    private bool myPosUpdated;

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
        // When a MyGridTransform is present, position and rotation are neither copied nor followed
        // here.
        if (myGridTransform == null)
        {
            this.Position = Component.Position;
            this.Rotation = Component.Rotation;
            Component.OnPosUpdated += Component_OnPosUpdated;
        }

        this.Scale = Component.Scale;
    }

    protected override void OnDestroy()
    {
        if (Component != null)
        {
            Component.OnPosUpdated -= Component_OnPosUpdated;
        }
    }

    // 逻辑位置变了（动作开始、结束）：帧末跟上，那时结束的动作已不再给出位置
    private void Component_OnPosUpdated(TransformComponent component, Vector3 prePos)
    {
        myPosUpdated = true;
    }

    private void LateUpdate()
    {
        if (myPosUpdated)
        {
            myPosUpdated = false;
            // Writing through the property raises OnPosUpdated, so listeners such as HeadUpOnMap
            // react.
            this.Position = Component.Position;
        }
    }
}
