/*
 * Offers small helpers for Unity vectors and quaternions: dropping z, clamping x and y while
 * keeping z, and a weighted quaternion blend built by scaling and then adding.
 */
using UnityEngine;

// Unity 类型上的小工具
public static class UnityUtils
{
    public static Vector2 ToXYVector2(this Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }

    // x、y 限制在 min、max 之间
    public static Vector3 Clamp(this Vector3 v, Vector2 min, Vector2 max)
    {
        return new Vector3(Mathf.Clamp(v.x, min.x, max.x), Mathf.Clamp(v.y, min.y, max.y), v.z);
    }

    // 四元数按权重缩放，与 AddQuaternions 一起做加权混合
    public static Quaternion ScaleQuaternion(Quaternion q, float scale)
    {
        return new Quaternion(q.x * scale, q.y * scale, q.z * scale, q.w * scale);
    }

    // 取同一半球相加
    public static Quaternion AddQuaternions(Quaternion a, Quaternion b)
    {
        // A negative dot product puts b in the opposite hemisphere, so b is flipped before adding.
        // For example, (0,0,0,1) plus (0,0,0,-1) gives (0,0,0,2) rather than zero. The sum is not
        // normalized.
        float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
        return new Quaternion(a.x + b.x * sign, a.y + b.y * sign, a.z + b.z * sign, a.w + b.w * sign);
    }
}
