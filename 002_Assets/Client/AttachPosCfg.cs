/*
 * Turns a bone name plus offset into a world point, and in the subclass also a rotation and
 * uniform scale. Both classes resolve the bone through GetBone. It falls back to the object's own
 * transform when there is no AttachAgent, no name, or no matching bone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 挂点：物体上的骨骼（AttachAgent 里的，空则物体自身）加偏移
[Serializable]
public class AttachPosCfg
{
    public string myBoneName;
    public Vector3 myOffset;

    protected Transform GetBone(GameObject go)
    {
        AttachAgent agent = go.GetComponent<AttachAgent>();
        Transform bone = agent == null || string.IsNullOrEmpty(myBoneName) ? null : agent.getBone(myBoneName);
        return bone == null ? go.transform : bone;
    }

    // go 为空时取参数里的伤害区域坐标
    public Vector3 CalcPos(GameObject go, Dictionary<string, object> param)
    {
        if (go == null)
        {
            // The parameter must hold a boxed Vector3 under this key, or the cast fails.
            return (Vector3)param[MyPlayableUtility.ParamDamagePos];
        }
        Transform bone = GetBone(go);
        return bone.position + bone.rotation * myOffset;
    }
}

// 挂点，带旋转和缩放
[Serializable]
public class AttachPosRotCfg : AttachPosCfg
{
    public Quaternion myRotation = Quaternion.identity;
    public float myScale = 1f;

    public void CalcPosRot(GameObject go, out Vector3 pos, out Quaternion rot, out Vector3 scale)
    {
        Transform bone = GetBone(go);
        pos = bone.position + bone.rotation * myOffset;
        rot = bone.rotation * myRotation;
        scale = Vector3.one * myScale;
    }
}
