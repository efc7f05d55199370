/*
 * Serializable pair of a furniture position and its NavMask value.
 */
using UnityEngine;
using MessagePack;

namespace Common
{
    [System.Serializable]
    public class FurniturePosInfo
    {
        public Vector3 Pos;
        public uint NavMask;
    }
}
