/*
 * Reports the selected tab's toggle type from the toggle group's current selection, and finds a
 * tab object by toggle type among the group's children.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonTabPanel : MonoBehaviour {
    public UIToggleGroup myToggleGroup;
    public Button myListBtn;
    public CommonTabPanelToggle.CommonTabPanelToggleType CurrentToggleType {
        get {
            // Requires a current selection that carries a CommonTabPanelToggle component.
            return myToggleGroup.CurrentSelect.GetComponent<CommonTabPanelToggle>().myToggleType;
        }
    }

    public GameObject GetToggleByType(CommonTabPanelToggle.CommonTabPanelToggleType type, bool includeInactive = false) {
        // By default inactive toggles are skipped; the first match is returned, or null if none
        // matches.
        var toggles = myToggleGroup.myGroup.GetComponentsInChildren<CommonTabPanelToggle>(includeInactive);
        foreach (var item in toggles) {
            if (item.myToggleType == type) {
                return item.gameObject;
            }
        }
        return null;
    }
}
