/*
 * Holds a scene singleton and a list of panels that ShowUI and HideUI switch on or off together;
 * the edit-mode flag is only stored here.
 */
using System.Collections.Generic;
using UnityEngine;

// 家园界面的根：编辑家具时藏起其余界面
public class HomeUIRoot : MonoBehaviour
{
    public static HomeUIRoot Instance;

    public List<GameObject> myUIList;

    public bool InFurnitureEditMode { get; set; }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void ShowUI()
    {
        myUIList.ForEach(go => go.SetActive(true));
    }

    public void HideUI()
    {
        myUIList.ForEach(go => go.SetActive(false));
    }
}
