/*
 * Shows only the slot objects whose id appears in the given list. myIdList and myUIList are
 * matched by index, so myUIList needs at least myIdList.Count entries. A null list hides every
 * slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class MePlayerItemUIList : MonoBehaviour {
    public List<int> myIdList;
    public List<GameObject> myUIList;

    public void Init(List<int> idList)
    {
        for (int i = 0; i < myIdList.Count; i++)
        {
            bool isActive = idList != null && idList.Contains(myIdList[i]);
            myUIList[i].gameObject.SetActive(isActive);
        }
    }
}
