/*
 * Hosts the detail view for one equipment item. Init loads the item and its equipment parameters
 * by index, sets the top icon and points the three red dots at the slot, then refreshes the detail
 * area at the end of the frame. RefreshDetailPanel runs again on every tab toggle change and shows
 * at most one of the level-up, upgrade or refine panels, handing it the stored item and
 * parameters. The level-up and refine panels call it back after their own operations.
 */
using System.Collections;
using UnityEngine;

public class EquipPanel : PlayerUIBase
{
    public ItemIconQuality myCenterItem; //装备顶部图标

    [Header("标签页")] public CommonTabPanel myTabPanel;

    [Header("详情界面")] public GameObject myDetailPanel;
    public EquipPanelLevelUpPanel myLevelUpPanel; //升级面板
    public EquipPanelUpgradePanel myUpgradePanel; //进阶面板
    public EquipPanelRefinePanel myRefinePanel; //洗练面板

    [Header("红点")] public EquipPanelCanLevelUpRedDotItem myCanLevelUpRedDot;
    public EquipPanelCanUpgradeRedDotItem myCanUpgradeRedDot;
    public EquipPanelCanRefineRedDotItem myCanRefineRedDot;

    /// <summary>
    /// Both properties are set by Init and read by RefreshDetailPanel for whichever sub-panel it
    /// shows.
    /// </summary>
    public Common.ItemData EquipItem { get; private set; }

    public Common.ItemParamEquip EquipParam { get; private set; }



    private void Awake()
    {
        //切换标签页
        myTabPanel.myToggleGroup.onToggleChanged += MyToggleGroup_onToggleChanged;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        myTabPanel.myToggleGroup.onToggleChanged -= MyToggleGroup_onToggleChanged;
    }

    private void MyToggleGroup_onToggleChanged(GameObject obj)
    {
        RefreshDetailPanel();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="pos">打开装备面板的槽位</param>
    /// <param name="index">装备index</param>
    public void Init(Common.EquipPos pos, int index)
    {
        //装备数据
        EquipItem = MeManager.MainPlayer.GetItem(index);
        EquipParam = EquipItem.GetParam<Common.ItemParamEquip>();

        //刷新顶部的图标和品质
        myCenterItem.Init(EquipItem.Info.ClassId);

        //根据槽位刷新各个红点
        myCanLevelUpRedDot.SetEquipPos(pos);
        myCanUpgradeRedDot.SetEquipPos(pos);
        myCanRefineRedDot.SetEquipPos(pos);

        StartCoroutine(DelayRefresh());
    }

    private IEnumerator DelayRefresh()
    {
        yield return new WaitForEndOfFrame();
        RefreshDetailPanel();
    }

    /// <summary>
    /// 根据具体标签页刷新当前详情界面
    /// </summary>
    public void RefreshDetailPanel()
    {
        // All three panels are hidden first, so any tab type other than Upgrade or Refine leaves
        // the detail area empty.
        myLevelUpPanel.gameObject.SetActive(false);
        myUpgradePanel.gameObject.SetActive(false);
        myRefinePanel.gameObject.SetActive(false);

        switch (myTabPanel.CurrentToggleType)
        {
            case CommonTabPanelToggle.CommonTabPanelToggleType.Upgrade:
                // The Upgrade tab serves two panels: below the level cap of the current upgrade
                // tier it shows the level-up panel, otherwise the upgrade panel. For example, with
                // LevelLimit 20, level 19 shows level-up and level 20 shows upgrade.
                int levelLimit = Common.EquipUpgradeManager.Instance.GetUpgradeInfo(EquipParam.UpgradeLevel).LevelLimit;
                if (EquipParam.Level < levelLimit)
                {
                    myLevelUpPanel.RefreshDetailPanel(EquipItem, EquipParam);
                    myLevelUpPanel.gameObject.SetActive(true);
                }
                else
                {
                    myUpgradePanel.RefreshDetailPanel(EquipItem, EquipParam);
                    myUpgradePanel.gameObject.SetActive(true);
                }

                break;
            case CommonTabPanelToggle.CommonTabPanelToggleType.Refine:
                myRefinePanel.gameObject.SetActive(true);
                myRefinePanel.RefreshDetailPanel(EquipItem, EquipParam);
                break;
        }
    }
}
