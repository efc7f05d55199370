/*
 * Shows the localized name of the player's Jingjie, refreshed on each player update and on each
 * OnJingjieUpdate.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class PlayerJingjieText : PlayerUIBase
{
    public Text myText;

    protected override void HandlePlayerUpdate()
    {
        // Removing the handler before adding it keeps a single subscription, since player updates
        // repeat.
        MeManager.MainPlayer.OnJingjieUpdate -= Refresh;
        MeManager.MainPlayer.OnJingjieUpdate += Refresh;
        Refresh(MeManager.MainPlayer.Jingjie);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MeManager.MainPlayer.OnJingjieUpdate -= Refresh;
    }

    private void Refresh(Jingjie jingjie)
    {
        myText.text = LanguageManager.Instance.GetEnumName(MeManager.MainPlayer.Jingjie);
    }
}
