/*
 * Shows one merge formula for the chosen item: its name, how many merges the player can afford, a
 * count picker, and the materials and money that count needs. Init computes the affordable count
 * and resets the picker. Every change of the picked count goes through RefreshSelectedAmount,
 * which redraws the material list. Item count changes and finished merges call Init again so the
 * numbers follow the inventory, and merge awards appear in a popup through HandleReward.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class MergePanelDetailPanel : PlayerUIBase
{
    public MergePanel myMergePanel;

    public Text myNameText;
    public Text myRequireText;
    public ItemIcon myProductItem;

    public Button myAddBtn;
    public Button myMinusBtn;
    public Slider mySlider;

    public Text myMinCountText;
    public Text myMaxCountText;
    public MultiLanguageText myMergeCountText;
    public Transform myMaterialsIconSlot;
    public Text myCostMoneyText;

    [Header("功能限制时显示")]
    public GameObject myLimitGo;
    public MultiLanguageText myJingjieLimitText;

    [Header("功能开放时显示")]
    public GameObject myMergeGo;
    public Button myMergeBtn;

    private int ItemId;

    private int SelectedAmount;
    /// <summary>
    /// Upper bound of the picker. Init sets it to 0 when the merge is locked or unaffordable, which
    /// hides the picker.
    /// </summary>
    private int CanMergeAmount;

    void Awake()
    {
        myAddBtn.onClick.AddListener(OnAddBtnClick);
        myMinusBtn.onClick.AddListener(OnMinusBtnClick);
        myMergeBtn.onClick.AddListener(OnMergeBtnClick);
        mySlider.onValueChanged.AddListener(OnSliderValueChanged);
    }

    protected override void Start()
    {
        base.Start();
        AwardManager.Instance.RegisterHandler(HandleReward);
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        AwardManager.Instance.RemoveHandler(HandleReward);
        MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        // Re-inits only when the changed item is one of this formula's materials; updates to other
        // items are ignored.
        ItemMergeFormula formula = ItemMergeManager.Instance.GetFormula(ItemId);
        foreach (var item in formula.Materials)
        {
            if (item.Key == id)
            {
                Init(ItemId);
                return;
            }
        }
    }

    private void OnSliderValueChanged(float value)
    {
        // The cast truncates any fractional slider value toward zero.
        SelectedAmount = (int)value;
        RefreshSelectedAmount();
    }

    private void OnMinusBtnClick()
    {
        // Keeps the count at 1 or more, matching the slider minimum.
        if (SelectedAmount > 1)
        {
            SelectedAmount--;
            RefreshSelectedAmount();
        }
    }

    private void OnAddBtnClick()
    {
        // Stops at CanMergeAmount; with 3 affordable, a click at 3 is ignored.
        if (SelectedAmount < CanMergeAmount)
        {
            SelectedAmount++;
            RefreshSelectedAmount();
        }
    }

    public void Init(int itemId, int requireCount = 0)
    {
        ItemId = itemId;
        ItemManager.Instance.GetInfo(itemId);
        int amount = MeManager.MainPlayer.GetItemAmount(itemId);
        myNameText.text = Formula.GetItemName(itemId);
        // A zero requireCount means the caller named no target, so the have/need text is hidden.
        // Otherwise it reads, for example, 2/5 for 2 owned and 5 needed.
        if (requireCount == 0)
        {
            myRequireText.gameObject.SetActive(false);
        }
        else
        {
            myRequireText.text = string.Format("{0}/{1}", amount, requireCount);
        }
        myProductItem.Init(itemId).SetBottomCount(1).SetClickSwitchToInfoDialog();

        CanMergeAmount = ItemMergeManager.Instance.CalcCanMergeAmout(MeManager.MainPlayer, itemId);

        // When the function is locked, the required level is shown instead of the merge button.
        // CanMergeAmount is forced to 0 even if the materials would suffice.
        if (FunctionLimitManager.Instance.IsLimit(MeManager.MainPlayer, FunctionType.ItemMerge, ItemId))
        {
            int jingjie = FunctionLimitManager.Instance.GetLimitVal(FunctionType.ItemMerge, ItemId);
            myJingjieLimitText.Format(LanguageManager.Instance.GetEnumName((Jingjie)jingjie));
            myLimitGo.SetActive(true);
            myMergeGo.SetActive(false);
            CanMergeAmount = 0;
        }
        else
        {
            myLimitGo.SetActive(false);
            myMergeGo.SetActive(true);
        }

        // Resetting to 1 means each Init, including the ones after item updates and merges, drops
        // the previous pick.
        SelectedAmount = 1;
        bool display = CanMergeAmount != 0;
        myAddBtn.gameObject.SetActive(display);
        myMinusBtn.gameObject.SetActive(display);
        mySlider.gameObject.SetActive(display);
        // With CanMergeAmount 4, the slider spans 1 to 4 and the labels read 1 and 4. With 0, the
        // picker stays hidden and the count shows a red 0.
        if (display)
        {
            mySlider.minValue = 1;
            mySlider.maxValue = CanMergeAmount;
            myMinCountText.text = "1";
            myMaxCountText.text = CanMergeAmount.ToString();
        }
        else
        {
            myMergeCountText.Format(GlobalColors.WrapColor("0", GlobalColors.Instance.Red));
        }

        RefreshSelectedAmount();
    }

    private void RefreshSelectedAmount()
    {
        // With nothing to merge, the red 0 from Init stays. Materials are still listed for
        // SelectedAmount, which is 1.
        if (CanMergeAmount != 0)
        {
            myMergeCountText.Format(GlobalColors.WrapColor(SelectedAmount.ToString(), GlobalColors.Instance.White));
            mySlider.value = SelectedAmount;
        }
        // Material icons are rebuilt from scratch on each call. Money gets no icon; it is written
        // to myCostMoneyText instead, in red when the player holds less than the cost.
        Dictionary<int, int> materials = ItemMergeManager.Instance.GetMaterials(ItemId, SelectedAmount);
        UIUtils.DestroyChildren(myMaterialsIconSlot);
        foreach (var pair in materials)
        {
            if (pair.Key == Const.MoneyId)
            {
                if (MeManager.MainPlayer.GetItemAmount(Const.MoneyId) >= pair.Value)
                {
                    myCostMoneyText.text = GlobalColors.WrapColor(pair.Value.ToString(), GlobalColors.Instance.White);
                }
                else
                {
                    myCostMoneyText.text = GlobalColors.WrapColor(pair.Value.ToString(), GlobalColors.Instance.Red);
                }
            }
            else
            {
                int amount = MeManager.MainPlayer.GetItemAmount(pair.Key);
                ItemIconManager.Instance.Instantiate(pair.Key, myMaterialsIconSlot).SetBottomRequireCount(amount, pair.Value).SetClickSwitchToInfoDialog();
            }
        }
    }

    private void OnMergeBtnClick()
    {
        // The list panel is closed before the check, so a click on merge returns to the detail
        // view whatever the outcome.
        myMergePanel.HideListPanel();
        if (CanMergeAmount == 0)
        {
            BroadcastManager.Instance.SystemMsg(LanguageManager.Instance.GetText("EquipPanel.CannotMerge"));
            return;
        }
        // The completion callback runs Init so the affordable count and materials reflect the
        // spent items.
        OperPlayerItemMerge.DoOperation(ItemId, SelectedAmount, () =>
        {
            Init(ItemId);
        });
    }

    private bool HandleReward(PlayerAwardMsg msg)
    {
        // Claims only awards from item merges and shows them in the award dialog; any other source
        // returns false.
        if (msg.SourceData.SourceOperate != SourceOperate.ItemMerge)
        {
            return false;
        }
        WindowManager.Instance.Popup(WindowName.ITEM_AWARD_DIALOG)
            .GetComponent<ItemAwardDialog>()
            .Init(msg, LanguageManager.Instance.GetText("MergePanel.AwardTitle"));
        return true;
    }
}
