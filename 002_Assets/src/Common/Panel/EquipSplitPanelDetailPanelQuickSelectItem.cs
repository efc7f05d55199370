/*
 * A tri-state button for one rank's selection, showing None, Part or All through status objects
 * and condition colors. Clicks cycle the state and raise OnSelectedTypeChanged. Init sets the
 * state without raising the event, so the detail panel can redraw it without looping back.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class EquipSplitPanelDetailPanelQuickSelectItem : MonoBehaviour
{
    public enum SelectedType
    {
        None,
        Part,
        All
    }

    [NonSerialized] public SelectedType myCurrentType;
    public List<SelectedType> mySelectedTypes;
    public List<GameObject> myStatusObjs;

    public Button myBtn;

    public List<ConditionColor> myConditionColors;

    protected CSLeaker __leaker;

    #region 属性

    public event Action<SelectedType> OnSelectedTypeChanged;

    #endregion

    private void Awake()
    {
        myBtn.onClick.AddListener(onBtnClick);
        __leaker = CSLeaker.Create(this);
    }

    private void onBtnClick()
    {
        switch (myCurrentType)
        {
            // A partial selection goes to All on click, so Part is reached only through Init.
            case SelectedType.None:
            case SelectedType.Part:
                myCurrentType = SelectedType.All;
                break;
            case SelectedType.All:
                myCurrentType = SelectedType.None;
                break;
        }

        Refresh();
        OnSelectedTypeChanged?.Invoke(myCurrentType);
    }

    public void Init(SelectedType type)
    {
        myCurrentType = type;
        Refresh();
    }

    private void Refresh()
    {
        // myStatusObjs is matched to mySelectedTypes by position; only objects paired with the
        // current state are shown.
        for (int i = 0; i < mySelectedTypes.Count; i++)
        {
            myStatusObjs[i].SetActive(mySelectedTypes[i] == myCurrentType);
        }

        foreach (ConditionColor conditionColor in myConditionColors)
        {
            conditionColor.SetValue(myCurrentType != SelectedType.None);
        }
    }
}
