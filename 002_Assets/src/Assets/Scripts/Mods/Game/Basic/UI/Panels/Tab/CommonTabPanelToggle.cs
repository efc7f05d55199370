/*
 * Tags a tab object with the toggle type that CommonTabPanel reads.
 */
using UnityEngine;

public class CommonTabPanelToggle : MonoBehaviour {
    public enum CommonTabPanelToggleType {
        LevelUp, Upgrade, RankUp, Refine, Prop, MainSkill, ActiveSkill, Equip, Merge, Split
    }

    public CommonTabPanelToggleType myToggleType;
}
