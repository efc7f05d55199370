/*
 * Shows a red dot until the current player clicks it once; the click is stored in PlayerPrefs
 * under a key that includes the player's Id, so each player on the device has a separate flag.
 */
using Common;
using UnityEngine;
using UnityEngine.EventSystems;

public class NoticePanelRedDotItem : RedDotItemBase, IPointerClickHandler
{
    private const string key = "NoticePanel";
    private string WrapKey
    {
        get
        {
            return string.Format("{0}_{1}", MeManager.MainPlayer.Id, key);
        }
    }

    protected override void HandlePlayerUpdate()
    {
        base.HandlePlayerUpdate();
        Refresh();
    }

    public override bool ShowRedDot()
    {
        if (PlayerPrefs.GetInt(WrapKey, 0) == 0)
        {
            return true;
        }
        return false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        PlayerPrefs.SetInt(WrapKey, 1);
        Refresh();
    }
}
