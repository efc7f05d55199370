/*
 * Holds a tab toggle type together with an untyped parameter object.
 */
using Common;

public class SkillPanelSwitchData {
    public CommonTabPanelToggle.CommonTabPanelToggleType ToggleType;
    public object Param;
}
