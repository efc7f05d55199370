/*
 * Lists secret area stages for one element type, with a tab toggle per element. Init or SwitchTo
 * turns on the element's tab and decorations, then Refresh builds one item per stage. Refresh
 * pre-selects the level last saved in PlayerPrefs for this player and element and centres the
 * scroll view on it. Toggle group changes parse the element from the toggled object's StringParam
 * and rebuild the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class StageSecretAreaListPanel : PlayerUIBase,IWindowHandler,ISwitchableWindow
{
    public StageSecretAreaListPanelDetailPanel myDetailPanel;
    public UIToggleGroup myGroup;
    public Text myTitleText;
    public ScrollRect myScrollRect;
    public GameObject myItemPrefab;

    /// <summary>
    /// Per-element UI: the tab toggle and the objects shown only while that element is selected.
    /// </summary>
    [System.Serializable]
    public class StageSecretAreaListPanelItemUICfg
    {
        public Common.ElementType ElementType;
        public UIToggle myToggle;
        public List<GameObject> myGos;
    }
    public List<StageSecretAreaListPanelItemUICfg> myCfg;



    void Awake()
    {
        myGroup.onToggleChanged += MyGroup_onToggleChanged;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        myGroup.onToggleChanged -= MyGroup_onToggleChanged;
    }

    void MyGroup_onToggleChanged(GameObject obj)
    {
        // The StringParam text must match an ElementType name exactly, or Enum.Parse throws.
        Common.ElementType elementType = (Common.ElementType)Enum.Parse(typeof(Common.ElementType), obj.GetComponent<StringParam>().Param);
        Refresh(elementType);
    }

    void Refresh(Common.ElementType elementType)
    {
        // The saved level defaults to 1. The key combines player id and element name, and the
        // detail panel writes the same key when a stage button is clicked.
        int index = PlayerPrefs.GetInt(string.Format("StageSecretAreaPanelData_{0}_{1}", MeManager.MainPlayer.Id, elementType.ToString()), 1);
        myTitleText.text = LanguageManager.Instance.GetText("StageSecretAreaListPanel.title_" + elementType.ToString());
        var list = Common.StageSecretAreaManager.Instance.GetInfosByElementType(elementType);
        UIUtils.DestroyActivedChildren(myScrollRect.content);
        int itemIndex = 0;
        // Items are keyed by their 1-based position in list order.
        myItemDict.Clear();
        foreach (var i in list)
        {
            var obj = UIUtils.Instantiate(myItemPrefab, myScrollRect.content, false);
            obj.SetActive(true);
            obj.GetComponent<StageSecretAreaListPanelItem>().Init(i, this);
            // Selection matches on StageLevel while centring looks items up by position, so the
            // two agree when levels run 1, 2, 3 in list order.
            obj.GetComponent<Toggle>().isOn = i.StageLevel == index;
            myItemDict.Add(++itemIndex, obj);
        }
        myScrollRect.GetComponent<ScrollRectEnsureVisible>().CenterOnItem(myItemDict[index].GetComponent<RectTransform>());

        // Only the selected element's objects are shown. All others are hidden.
        foreach (var i in myCfg)
        {
            if (i.ElementType == elementType)
            {
                foreach (var j in i.myGos)
                {
                    j.SetActive(true);
                }
            }
            else
            {
                foreach (var j in i.myGos)
                {
                    j.SetActive(false);
                }
            }
        }
    }

    public void Init(Common.ElementType elementType)
    {
        foreach (var i in myCfg)
        {
            if (i.ElementType == elementType)
            {
                foreach (var j in i.myGos)
                {
                    j.SetActive(true);
                }
                i.myToggle.isOn = true;
            }
            else
            {
                foreach (var j in i.myGos)
                {
                    j.SetActive(false);
                }
            }
        }
        Refresh(elementType);
    }

    /// <summary>
    /// A position-keyed lookup of list items, rebuilt on every Refresh.
    /// </summary>
    Dictionary<int, GameObject> myItemDict = new Dictionary<int, GameObject>();

    public void OnOpen()
    {
    }

    public void OnClose()
    {
        //关闭时 取消select
        myGroup.myGroup.SetAllTogglesOff(true);
    }

    public void SwitchTo(object data)
    {
        if (data == null)
        {
            return;
        }
        StageSecretAreaPanelSwitchData sData = data as StageSecretAreaPanelSwitchData;
        Init(sData.ElementType);
    }
}
