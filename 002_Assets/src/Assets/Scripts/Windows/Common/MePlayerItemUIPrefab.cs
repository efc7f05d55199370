/*
 * On Start, instantiates the list prefab under mySlot and passes myPlayerItemList to its
 * MePlayerItemUIList component, which the prefab must carry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class MePlayerItemUIPrefab : MonoBehaviour {
    public GameObject myUIPrefab;
    public Transform mySlot;

    public List<int> myPlayerItemList;

    private void Start()
    {
        MePlayerItemUIList itemUIList = UIUtils.Instantiate(myUIPrefab, mySlot, false).GetComponent<MePlayerItemUIList>();
        itemUIList.Init(myPlayerItemList);
    }
}
