/*
 * Shows the player's image texture, loaded when the player first becomes available and again on
 * every OnIconUpdate of the main player; the subscription is dropped on destroy.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class PlayerCharacterImage : PlayerUIBase
{
    public RawImage myImage;

    protected override void Init()
    {
        UpdateUI();
        MeManager.MainPlayer.OnIconUpdate += MainPlayer_OnIconUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnIconUpdate -= MainPlayer_OnIconUpdate;
        }
    }

    private void UpdateUI()
    {
        myImage.texture = ResourceManager.Instance.LoadTexture(Common.Formula.GetPlayerImage(MeManager.MainPlayer.Icon));
    }

    private void MainPlayer_OnIconUpdate()
    {
        UpdateUI();
    }
}
