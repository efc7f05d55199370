/*
 * Lets the player refine an equipment item by selecting other copies of the same item as materials
 * and paying money. RefreshDetailPanel rebuilds the name, the properties, the material slots and
 * the cost colour. Toggling a material updates RefineSelectedMaterialList and re-runs RefreshProp.
 * The selection is cleared on enable and after a refine. A successful refine refreshes the panel
 * and opens a confirm dialog comparing the levels before and after.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class EquipPanelRefinePanel : MonoBehaviour
{
    public EquipPanel myEquipPanel;
    public Text myRefineNameText; //洗练面板名称
    public EquipPanelPropPanel myPropPanel; //属性面板
    public MultiLanguageText myRandomRefinePropCountText; // 当前洗练属性条目数量，洗练面板 - 装备属性【X】
    public Transform myRefineSubmitItemSlot; // 洗练面板的洗练材料和装备的一个能量孔
    public GameObject myRefineSubmitItemPrefab;
    public Text myRefineCostMoneyText;
    public Button myRefineBtn;
    public List<UnityEngine.GameObject> myRefineGos;
    public List<UnityEngine.GameObject> myCannotRefineGos;

    /// <summary>
    /// Holds the item indexes of the selected material copies. Its count is the number of refines
    /// previewed and sent.
    /// </summary>
    [System.NonSerialized] public List<int> RefineSelectedMaterialList = new List<int>(); // 被选中的洗练

    private EquipRefineInfo EquipRefineInfo;
    private ItemData EquipItem; //当前装备数据
    private ItemParamEquip EquipParam; //当前装备信息
    protected CSLeaker __leaker;

    void Awake()
    {
        myRefineBtn.onClick.AddListener(OnRefineBtnClick);
        __leaker = CSLeaker.Create(this);
    }

    private void OnEnable()
    {
        RefineSelectedMaterialList.Clear();
    }

    /// <summary>
    /// 刷新详情界面
    /// </summary>
    /// <param name="equipItem"> 当前装备item数据</param>
    /// <param name="equipParam"> 当前装备item数据对应的装备参数</param>
    public void RefreshDetailPanel(ItemData equipItem, ItemParamEquip equipParam)
    {
        EquipItem = equipItem;
        EquipParam = equipParam;
        RefreshDetailPanel();
    }

    public void RefreshDetailPanel()
    {
        EquipInfo equipInfo = EquipManager.Instance.GetInfo(EquipItem.Info.ClassId);
        // Cost info for the next refine, which is one past the number of refines done so far.
        EquipRefineInfo = EquipRefineManager.Instance.GetRefineInfo(EquipParam.GetRefineTimes() + 1);

        //装备名称
        myRefineNameText.text = Formula.GetItemName(EquipItem.Info.ClassId);

        //刷新属性列表
        RefreshProp();

        foreach (var item in myRefineGos)
        {
            item.SetActive(equipInfo.CanRefine);
        }
        
        foreach (var item in myCannotRefineGos)
        {
            item.SetActive(!equipInfo.CanRefine);
        }
        
        // Equipment that cannot be refined shows only the cannot-refine objects and stops here,
        // before materials or cost are built.
        if (!equipInfo.CanRefine)
        {
            return;
        }

        //所有的的洗练材料item
        List<int> indexList = MeManager.MainPlayer.FindItemById(EquipItem.Id);

        UIUtils.DestroyActivedChildren(myRefineSubmitItemSlot);


        // When only one copy exists, it is the equipment itself, so a single placeholder with a
        // red 0 count is shown. Otherwise every other copy becomes a toggle whose state is
        // restored from the current selection.
        if (indexList.Count == 1)
        {
            var go = UIUtils.Instantiate(myRefineSubmitItemPrefab, myRefineSubmitItemSlot);
            go.SetActive(true);

            var materialItem = go.GetComponent<EquipPanelRefinePanelMaterialItem>();
            materialItem.Init(EquipItem.Id);

        }
        else
        {
            foreach (var index in indexList)
            {
                if (index == EquipItem.ItemIndex)
                {
                    continue;
                }

                var go = UIUtils.Instantiate(myRefineSubmitItemPrefab, myRefineSubmitItemSlot);
                go.SetActive(true);


                var itemData = MeManager.MainPlayer.GetItem(index);
                var materialItem = go.GetComponent<EquipPanelRefinePanelMaterialItem>();
                materialItem.Init(itemData);


                var toggle = go.GetComponent<UnityEngine.UI.Toggle>();
                toggle.isOn = RefineSelectedMaterialList.Contains(index);
                toggle.onValueChanged.AddListener((value) =>
                {
                    OnRefineMatValueChanged(toggle, index);
                });
            }
        }

        //洗练消耗
        myRefineCostMoneyText.text = EquipRefineInfo.Money.ToString();
        // The cost text turns red when the player's money is below the refine price, matching the
        // check in OnRefineBtnClick.
        if (MeManager.MainPlayer.GetItemAmount(Const.MoneyId) >= EquipRefineInfo.Money)
        {
            myRefineCostMoneyText.color = GlobalColors.Instance.White;
        }
        else
        {
            myRefineCostMoneyText.color = GlobalColors.Instance.Red;
        }
    }

    /// <summary>
    /// 刷新属性列表
    /// </summary>
    private void RefreshProp()
    {
        EquipInfo equipInfo = EquipManager.Instance.GetInfo(EquipItem.Info.ClassId);
        List<int> refineLevel = new List<int>(EquipParam.RefineLevel);
        for (int i = 0; i < EquipParam.RefineLevel.Count; i++)
        {
            // Each refine level rises by the number of selected materials. For example, levels [1,
            // 2] with two materials selected preview [3, 4].
            refineLevel[i] += RefineSelectedMaterialList.Count;
        }
        myPropPanel.Init(equipInfo, EquipParam.Level, EquipParam.UpgradeLevel, EquipParam.RefineLevel, EquipParam.Level, EquipParam.UpgradeLevel, refineLevel);
        myRandomRefinePropCountText.Format(RefineSelectedMaterialList.Count);
    }

    private void OnRefineMatValueChanged(UnityEngine.UI.Toggle toggle, int index)
    {
        if (RefineSelectedMaterialList.Contains(index))
        {
            RefineSelectedMaterialList.Remove(index);
        }
        else
        {
            RefineSelectedMaterialList.Add(index);
            // Going over the rank's maximum refine count switches the toggle back off. That fires
            // onValueChanged again, and the re-entrant call finds the index in the list, removes
            // it and refreshes the properties.
            if (EquipParam.GetRefineTimes() + RefineSelectedMaterialList.Count > Formula.GetPlayerEquipMaxRefineTimes(EquipItem.Info.Rank))
            {
                BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("EquipPanel.RefineMaterialsEnough"));
                toggle.isOn = false;
                return;
            }
        }
        RefreshProp();
    }

    private void OnRefineBtnClick()
    {
        if (RefineSelectedMaterialList.Count == 0)
        {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("EquipPanel.RefineMaterialEmpty"));
            return;
        }

        if (MeManager.MainPlayer.GetItemAmount(Const.MoneyId) < EquipRefineInfo.Money)
        {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("EquipPanel.UpgradePanel.MoneyNotEnough"));
            return;
        }
        
        OperPlayerEquipRefine.DoOperation(EquipItem.ItemIndex, RefineSelectedMaterialList,
            propIndex =>
            {
                RefineSelectedMaterialList.Clear();
                RefreshDetailPanel();

                // 洗练结束
                var dialogGo = WindowManager.Instance.Popup(WindowName.EQUIP_REFINE_CONFIRM_DIALOG, true);
                // Copies the refine levels, treating EquipParam.RefineLevel as the values after
                // the refine. It then subtracts one for each entry in propIndex to rebuild the
                // levels before it. For example, [2, 3] with propIndex [1, 1] gives [2, 1].
                var originRefineLevel = new List<int>();
                foreach (var level in EquipParam.RefineLevel)
                {
                    originRefineLevel.Add(level);
                }

                foreach (var index in propIndex)
                {
                    originRefineLevel[index]--;
                }

                dialogGo.GetComponent<EquipRefineConfirmDialog>().Init(EquipItem, originRefineLevel, EquipParam.RefineLevel);
            }
        );
    }
}
