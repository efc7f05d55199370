/*
 * Switches the main character panel between its property, main-skill, active-skill and equip tabs.
 * Switching is driven by the tab group's toggle-changed event. Each tab case turns its own view on
 * and turns the other views off, including the skill and equip detail panels in some cases. The
 * subscription is made in Awake and removed in OnDestroy after the base cleanup runs.
 */
using Common;
using UnityEngine;

public class CharacterPanel : PlayerUIBase
{
    public CommonTabPanel myTabPanel;

    [Header("属性")]
    public CharacterPanelPropPanel myPropPanel;

    [Header("技能")]
    public CharacterPanelSkillPanel myMainSkillPanel;
    public CharacterPanelSkillPanel myActiveSkillPanel;
    public CharacterPanelSkillDetailPanel mySkillDetailPanel;

    [Header("法宝")]
    public CharacterPanelEquipPanel myEquipPanel;
    public CharacterPanelEquipDetailPanel myEquipDetailPanel;

    private void Awake()
    {
        myTabPanel.myToggleGroup.onToggleChanged += MyToggleGroup_onToggleChanged;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        myTabPanel.myToggleGroup.onToggleChanged -= MyToggleGroup_onToggleChanged;
    }

    private void MyToggleGroup_onToggleChanged(GameObject obj)
    {
        // The clicked toggle must carry a CommonTabPanelToggle. Its myToggleType selects the case,
        // and a type that matches no case leaves every panel as it was.
        CommonTabPanelToggle component = obj.GetComponent<CommonTabPanelToggle>();
        switch (component.myToggleType)
        {
            // The property tab hides every skill and equip view, including both detail panels.
            case CommonTabPanelToggle.CommonTabPanelToggleType.Prop:
                myPropPanel.gameObject.SetActive(true);
                myMainSkillPanel.gameObject.SetActive(false);
                myActiveSkillPanel.gameObject.SetActive(false);
                mySkillDetailPanel.gameObject.SetActive(false);
                myEquipPanel.gameObject.SetActive(false);
                myEquipDetailPanel.gameObject.SetActive(false);
                break;
            case CommonTabPanelToggle.CommonTabPanelToggleType.MainSkill:
                myPropPanel.gameObject.SetActive(false);
                myMainSkillPanel.gameObject.SetActive(true);
                myActiveSkillPanel.gameObject.SetActive(false);
                myEquipPanel.gameObject.SetActive(false);
                myEquipDetailPanel.gameObject.SetActive(false);
                break;
            case CommonTabPanelToggle.CommonTabPanelToggleType.ActiveSkill:
                myPropPanel.gameObject.SetActive(false);
                myMainSkillPanel.gameObject.SetActive(false);
                myActiveSkillPanel.gameObject.SetActive(true);
                myEquipPanel.gameObject.SetActive(false);
                myEquipDetailPanel.gameObject.SetActive(false);
                break;
            // The equip tab activates only the equip list. The equip detail panel keeps its
            // current state here.
            case CommonTabPanelToggle.CommonTabPanelToggleType.Equip:
                myPropPanel.gameObject.SetActive(false);
                myMainSkillPanel.gameObject.SetActive(false);
                myActiveSkillPanel.gameObject.SetActive(false);
                mySkillDetailPanel.gameObject.SetActive(false);
                myEquipPanel.gameObject.SetActive(true);
                break;
        }
    }
}
