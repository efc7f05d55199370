/*
 * Hosts the skill detail view. Init loads the player's skill item by inventory index, sets the
 * center icon with a quality derived from the skill's rank, and points both red-dot items at the
 * given skill kind and slot. The detail refresh waits until end of frame. It then re-reads the
 * item by id and shows either the level-up or the rank-up subpanel, depending on the selected tab.
 * Changing tabs runs the same refresh. A separate object is active only while this panel is
 * enabled.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class SkillPanel : MonoBehaviour {
    public ItemIconQuality myCenterItem;
    public GameObject myGanwuObj;
    [System.NonSerialized]
    public ItemData SkillItem;
    ItemParamSkill SkillParam;

    [Header("标签页")]
    public CommonTabPanel myTabPanel;

    [Header("详情界面")]
    public SkillPanelLevelUpPanel LevelUpPanel;
    public SkillPanelRankUpPanel RankUpPanel;

    [Header("红点")]
    public SkillPanelCanLevelUpRedDotItem myCanLevelUpRedDotItem;
    public SkillPanelCanRankUpRedDotItem myCanRankUpRedDotItem;

    protected CSLeaker __leaker;

    void Awake() {
        // Subscribed in Awake and removed in OnDestroy, so every tab change refreshes the detail
        // subpanel.
        myTabPanel.myToggleGroup.onToggleChanged += MyToggleGroup_onToggleChanged;
        __leaker = CSLeaker.Create(this);
    }

    void OnEnable() {
        myGanwuObj.SetActive(true);
    }

    void OnDisable() {
        myGanwuObj.SetActive(false);
    }

    void OnDestroy() {
        myTabPanel.myToggleGroup.onToggleChanged -= MyToggleGroup_onToggleChanged;
    }

    void MyToggleGroup_onToggleChanged(GameObject obj) {
        RefreshDetailPanel();
    }

    public void Init(ItemType skillKind, int index, int slot) {
        SkillItem = MeManager.MainPlayer.GetItem(index);
        SkillParam = SkillItem.GetParam<ItemParamSkill>();

        // The lambda captures the object rather than the current SkillParam value, so when a later
        // refresh replaces SkillParam, the quality it returns changes too.
        myCenterItem.Init(SkillItem.Id, () => Formula.Rank2Quality(SkillParam.Rank));

        myCanRankUpRedDotItem.SetSkillKind(skillKind, slot);
        myCanLevelUpRedDotItem.SetSkillKind(skillKind, slot);

        // The first detail refresh runs at end of frame instead of inside Init.
        StartCoroutine(DelayRefresh());
    }

    IEnumerator DelayRefresh() {
        yield return new WaitForEndOfFrame();
        RefreshDetailPanel();
    }

    public void RefreshDetailPanel() {
        // Re-fetched by id so that the item and param show any change made by a level-up or
        // rank-up operation.
        SkillItem = MeManager.MainPlayer.GetItemById(SkillItem.Id);
        SkillParam = SkillItem.GetParam<ItemParamSkill>();

        myCenterItem.Init(SkillItem.Info.ClassId, () => Formula.Rank2Quality(SkillParam.Rank));

        // Tab types other than LevelUp and RankUp leave both subpanels as they were.
        switch (myTabPanel.CurrentToggleType) {
        case CommonTabPanelToggle.CommonTabPanelToggleType.LevelUp: {
                LevelUpPanel.gameObject.SetActive(true);
                RankUpPanel.gameObject.SetActive(false);

                LevelUpPanel.InitDetailPanel(SkillItem, SkillParam);
                break;
            }
        case CommonTabPanelToggle.CommonTabPanelToggleType.RankUp: {
                LevelUpPanel.gameObject.SetActive(false);
                RankUpPanel.gameObject.SetActive(true);

                RankUpPanel.InitDetailPanel(SkillItem, SkillParam);
                break;
            }
        }
    }
}
