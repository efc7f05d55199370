/*
 * Maps bone names to Transforms under this object. GenerateBoneMap walks the active hierarchy and
 * writes the map into two parallel serialized lists; Init rebuilds the map from them at Awake or
 * on first lookup.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class AttachAgent : MonoBehaviour
{
    [HideInInspector]
    public List<string> myBoneNameList = new List<string>();
    [HideInInspector]
    public List<Transform> myBoneList = new List<Transform>();

    private Dictionary<string, Transform> myBoneMap = new Dictionary<string, Transform>();

    private void Awake()
    {
        Init();
    }

    public void Init()
    {
        Utils.FillMapByList(myBoneNameList, myBoneList, ref myBoneMap);
    }

    public void GenerateBoneMap()
    {
        myBoneMap.Clear();
        // The empty name always resolves to this object's own transform.
        myBoneMap.Add("", transform);
        fillBoneMapRecurive(gameObject.transform);
        Utils.FillListByMapSort(myBoneMap, myBoneNameList, myBoneList);
    }

    private void fillBoneMapRecurive(Transform parentBone)
    {
        // Keys are trimmed names, so a later bone with the same name replaces an earlier one;
        // inactive children and their subtrees are skipped.
        myBoneMap[parentBone.gameObject.name.Trim()] = parentBone;
        foreach (Transform item in parentBone)
        {
            if (item.gameObject.activeSelf)
            {
                fillBoneMapRecurive(item);
            }
        }
    }
    public Transform getBone(string boneName)
    {
        if (myBoneMap == null || myBoneMap.Count == 0)
        {
            Init();
        }
        myBoneMap.TryGetValue(boneName, out Transform bone);
        return bone;
    }
}
