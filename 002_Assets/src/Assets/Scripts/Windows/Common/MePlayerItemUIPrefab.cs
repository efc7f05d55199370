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
        MePlayerItemUIList id = UIUtils.Instantiate(myUIPrefab, mySlot, false).GetComponent<MePlayerItemUIList>();
        id.Init(myPlayerItemList);
    }
}
