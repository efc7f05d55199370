/*
 * Shows one breakthrough material as an icon with owned and required counts, plus a red dot. Init
 * stores the item id and needed count, then draws. Level and Jingjie updates from the player
 * redraw it; these handlers are attached in HandlePlayerUpdate and removed in OnDestroy.
 */
using Common;
using UnityEngine;

public class CharacterUpgradePanelMaterialItem : PlayerUIBase
{
    public Transform mySlot;
    public GameObject myRedDotItem;

    private int myItemId;
    private int myNeedCount;

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        MeManager.MainPlayer.OnLevelUpdate += MainPlayer_OnLevelUpdate;
        MeManager.MainPlayer.OnJingjieUpdate += MainPlayer_OnJingjieUpdate;
    }

    private void MainPlayer_OnJingjieUpdate(Jingjie obj)
    {
        Refresh();
    }

    private void MainPlayer_OnLevelUpdate(int obj)
    {
        Refresh();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MeManager.MainPlayer.OnLevelUpdate -= MainPlayer_OnLevelUpdate;
        MeManager.MainPlayer.OnJingjieUpdate -= MainPlayer_OnJingjieUpdate;
    }

    public void Init(int itemId, int needCount)
    {
        myItemId = itemId;
        myNeedCount = needCount;
        Refresh();
    }

    private void Refresh()
    {
        var amount = MeManager.MainPlayer.GetItemAmount(myItemId);
        // The icon is destroyed and recreated on every refresh instead of being updated in place.
        UIUtils.DestroyChildren(mySlot);
        ItemIconManager.Instance.
            Instantiate(myItemId, mySlot, true)
            .SetBottomRequireCount(amount, myNeedCount)
            .SetClickSwitchToInfoDialog();
        var info = PlayerJingjieManager.Instance.GetInfo(MeManager.MainPlayer.Jingjie);
        // The red dot needs both a shortage and a level exactly equal to the current Jingjie's
        // LevelLimit. Example: need 5, own 3, level 30 with limit 30 shows it, and at level 29 it
        // stays hidden.
        myRedDotItem.SetActive(amount < myNeedCount && MeManager.MainPlayer.Level == info.LevelLimit);
    }
}
