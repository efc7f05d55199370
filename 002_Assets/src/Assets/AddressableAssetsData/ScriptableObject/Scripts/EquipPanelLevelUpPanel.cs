/*
 * Shows an equipment item's level, experience progress and level-up materials, and sends a
 * level-up using materials picked automatically. EquipPanel calls RefreshDetailPanel, which stores
 * the item and rebuilds the material list. That list is rebuilt again whenever the count of a
 * level-up material changes. On click, AutoFill picks the materials, and the click is refused when
 * they cannot reach the next level. When the operation's callback fires, DelayRefresh plays the
 * property effect and has EquipPanel choose the detail panel again.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;
using Math = System.Math;

public class EquipPanelLevelUpPanel : PlayerUIBase
{
    public EquipPanel myEquipPanel;
    public Text myEquipNameText; //装备名称
    public MultiLanguageText myEquipLevelText; //装备等级
    public Text myEquipExpText; //装备经验文本
    public Slider myEquipLevelSlider; //装备等级条
    public EquipPanelPropPanel myPropPanel; //属性面板
    public Transform myMaterialSlot; //升级材料集合
    public GameObject myMaterialPrefab; //升级材料模板
    public Button myLevelUpBtn; //升级按钮

    private List<EquipLevelMatInfo> MatInfos;
    private ItemData EquipItem; //当前装备数据
    private ItemParamEquip EquipParam; //当前装备信息
    /// <summary>
    /// This flag is false until a DelayRefresh has completed, and it is false again while one is
    /// running.
    /// </summary>
    private bool myRefreshed;

    private void Awake()
    {
        //监听升级按钮点击
        myLevelUpBtn.onClick.AddListener(OnLevelUpBtnClick);
        //监听玩家数据更新
        AwardManager.Instance.RegisterHandler(HandleAward);
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        AwardManager.Instance.RemoveHandler(HandleAward);
        MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, Common.AwardSourceData sourceData)
    {
        foreach (var item in EquipLevelUpManager.Instance.GetAllLevelUpMatInfo())
        {
            if (item.Id == id)
            {
                RefreshMaterials();
                break;
            }
        }
    }

    public void RefreshDetailPanel(Common.ItemData equipItem, Common.ItemParamEquip equipParam)
    {
        EquipItem = equipItem;
        EquipParam = equipParam;

        EquipInfo equipInfo = EquipManager.Instance.GetInfo(EquipItem.Info.ClassId);
        // The level info for Level + 1 holds the experience needed to reach the next level. For
        // example, Exp 30 of 120 shows "30/120" and puts the slider at 0.25.
        EquipLevelInfo equipLevelInfo = EquipLevelUpManager.Instance.GetLevelInfo(EquipParam.Level + 1);

        myEquipNameText.text = Formula.GetItemName(EquipItem.Info.ClassId);
        myEquipLevelText.Format(EquipParam.Level);
        myEquipExpText.text = string.Format("{0}/{1}", EquipParam.Exp, equipLevelInfo.Exp);
        myEquipLevelSlider.value = (EquipParam.Exp * 1f) / equipLevelInfo.Exp;
        // Previews the next level while keeping the same upgrade and refine levels.
        myPropPanel.Init(equipInfo, EquipParam.Level, EquipParam.UpgradeLevel, EquipParam.RefineLevel, EquipParam.Level + 1, EquipParam.UpgradeLevel, EquipParam.RefineLevel);
        RefreshMaterials();
    }

    private void RefreshMaterials()
    {
        MatInfos = EquipLevelUpManager.Instance.GetAllLevelUpMatInfo();
        // Sorted by experience in ascending order. AutoFill relies on this order and reads
        // MatInfos, so RefreshMaterials must run before it.
        MatInfos.Sort((x, y) => x.Exp - y.Exp);

        UIUtils.DestroyActivedChildren(myMaterialSlot);

        foreach (var item in MatInfos)
        {
            var go = UIUtils.Instantiate(myMaterialPrefab, myMaterialSlot);
            go.SetActive(true);
            var materialItem = go.GetComponent<EquipPanelLevelUpPanelMaterialItem>();
            //刷新材料图标和名称
            materialItem.Init(item.Id, item.Exp);
        }
    }

    /// <summary>
    /// 自动填满
    /// </summary>
    private Dictionary<int, int> AutoFill()
    {
        // Starts with every owned copy of every material. It then walks from the
        // highest-experience material down, removing as many copies as the surplus covers without
        // falling below the experience needed. For example, need 100, A gives 10 with 5 owned, B
        // gives 50 with 3 owned: needExp becomes 100-50-150 = -100. B then loses min(100/50, 3) =
        // 2, needExp reaches 0 and the loop stops, leaving A×5 and B×1. If all owned materials
        // together fall short, all of them are kept. Keys are item indexes and values are counts.
        Dictionary<int, int> selectedMaterials = new Dictionary<int, int>();
        Player player = MeManager.MainPlayer;
        ItemParamEquip equip = EquipItem.GetParam<ItemParamEquip>();
        int needExp = -equip.Exp + EquipLevelUpManager.Instance.GetLevelInfo(equip.Level + 1).Exp; //还差的经验
        int levelLimit = EquipUpgradeManager.Instance.GetUpgradeInfo(equip.UpgradeLevel).LevelLimit;

        //先放多的进去
        foreach (var item in MatInfos)
        {
            ItemData itemData = player.GetItemById(item.Id);
            if (itemData != null)
            {
                selectedMaterials[itemData.ItemIndex] = itemData.Count;
                needExp -= itemData.Count * item.Exp;
            }
        }

        for (int i = MatInfos.Count - 1; i >= 0; i--)
        {
            if (needExp >= 0)
            {
                break;
            }

            ItemData itemData = player.GetItemById(MatInfos[i].Id);
            if (itemData != null)
            {
                // Integer division rounds down, so a removal never makes needExp positive.
                int remove = Math.Min((-needExp) / MatInfos[i].Exp, selectedMaterials[itemData.ItemIndex]); //可以移除的个数，取整
                needExp += remove * MatInfos[i].Exp;
                selectedMaterials[itemData.ItemIndex] -= remove;

                if (selectedMaterials[itemData.ItemIndex] == 0)
                {
                    selectedMaterials.Remove(itemData.ItemIndex);
                }
            }
        }

        return selectedMaterials;
    }

    private void OnLevelUpBtnClick()
    {
        Dictionary<int, int> selectedMaterials = AutoFill();
        // The selection is empty when the player owns none of the materials.
        if (selectedMaterials.Count == 0)
        {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("EquipPanel.LevelUpMaterialNotEnough"));
            return;
        }

        int addExp = EquipLevelUpManager.Instance.CalcLevelMatAddExp(MeManager.MainPlayer, selectedMaterials);
        var result = EquipParam.CalcNextLevelAndExp(addExp);
        // The click is refused when the added experience would leave the equipment at its current
        // level.
        if (result.Item1 == EquipParam.Level)
        {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("EquipPanel.LevelUpMaterialNotEnough"));
            return;
        }

        // If no DelayRefresh has finished since the last level-up, including before the first one,
        // the equip panel is refreshed before the operation is sent.
        if (!myRefreshed)
        {
            myEquipPanel.RefreshDetailPanel();
        }

        OperPlayerEquipLevelUp.DoOperation(EquipItem.ItemIndex, selectedMaterials, (fromLevel, toLevel) =>
        {
            // Stops any running DelayRefresh, so only the newest result plays its effect.
            StopAllCoroutines();
            StartCoroutine(DelayRefresh());
        });
    }

    private IEnumerator DelayRefresh()
    {
        myRefreshed = false;
        // Inits with instant set to false and waits for PlayEffect to finish. EquipPanel then
        // picks the panel again, which switches to the upgrade panel once the new level reaches
        // the tier's cap.
        myPropPanel.Init(EquipItem.Id, EquipParam.Level, EquipParam.UpgradeLevel, EquipParam.RefineLevel, EquipParam.Level + 1, EquipParam.UpgradeLevel, EquipParam.RefineLevel, false);
        yield return myPropPanel.PlayEffect();
        myEquipPanel.RefreshDetailPanel();
        myRefreshed = true;
    }

    private bool HandleAward(Common.PlayerAwardMsg msg)
    {
        // Returns true only for awards whose source operation is an equipment level-up.
        if (msg.SourceData.SourceOperate != SourceOperate.EquipLevelUp)
            return false;

        return true;
    }
}
