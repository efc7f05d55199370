using System;
using System.Collections.Generic;
using UnityEngine;

// 能在检视面板里编辑的 int → Vector3Int 字典
[Serializable]
public class DictIntVec3Int : Dictionary<int, Vector3Int>
{
}
