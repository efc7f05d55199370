/*
 * Button that opens a chest myOpenCount times, paid with item myCostItemId. Init looks up the
 * chest and shows the total cost, coloured white when affordable and red otherwise. Count-change
 * events for the cost item recolour the cost text. A click re-checks funds, messages when short
 * and otherwise runs the open operation, then refreshes.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

public class PlayerOpenChestBtn : PlayerUIBase
{
    public Text myCostText;
    public int myChestId;
    public int myOpenCount;
    public int myCostItemId;
    public Button myOpenBtn;

    ChestInfo myChestInfo;

    private void Awake()
    {
        myOpenBtn.onClick.AddListener(onBtnClick);
    }
    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        // Removing before adding keeps one subscription when player updates repeat.
        MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
        MeManager.MainPlayer.OnItemCountUpdate += MainPlayer_OnItemCountUpdate;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        MeManager.MainPlayer.OnItemCountUpdate -= MainPlayer_OnItemCountUpdate;
    }

    private void MainPlayer_OnItemCountUpdate(int index, int id, int preCount, int count, AwardSourceData sourceData)
    {
        if(id != myCostItemId)
        {
            return;
        }
        Refresh();
    }

    private void onBtnClick()
    {
        // Total cost is unit price times open count, e.g. price 100 and count 10 give 1000.
        long costPrice = myChestInfo.ItemInfo.GetPrice(myCostItemId) * myOpenCount;
        if (MeManager.MainPlayer.GetItemAmount(myCostItemId) < costPrice)
        {
            string costItemName = Formula.GetItemName(myCostItemId);
            string msg = string.Format(LanguageManager.Instance.GetText("ui_common_item_not_enough"), costItemName);
            BroadcastManager.Instance.SystemMsg(msg);
            return;
        }

        // The error code is ignored; the cost colour is refreshed either way.
        System.Action<int> onCompleted = new System.Action<int>((int ec)=> {
            Refresh();
        });
        OperPlayerOpenChest.DoOperation(myChestId, myOpenCount, myCostItemId, onCompleted);
    }

    protected override void Init()
    {
        base.Init();
        myChestInfo = ChestManager.Instance.GetInfo(myChestId);
        myCostText.text = string.Format("{0}", myChestInfo.ItemInfo.GetPrice(myCostItemId) * myOpenCount);
        Refresh();
    }

    /// <summary>
    /// Sets the three values before running the shared Init, which reads them.
    /// </summary>
    public void Init(int chestId, int openCount, int costItemId)
    {
        myChestId = chestId;
        myOpenCount = openCount;
        myCostItemId = costItemId;
        Init();
    }

    private void Refresh()
    {
        long costPrice = myChestInfo.ItemInfo.GetPrice(myCostItemId) * myOpenCount;
        if (MeManager.MainPlayer.GetItemAmount(myCostItemId) >= costPrice)
        {
            myCostText.color = GlobalColors.Instance.White;
        }
        else
        {
            myCostText.color = GlobalColors.Instance.Red;
        }
    }
}
