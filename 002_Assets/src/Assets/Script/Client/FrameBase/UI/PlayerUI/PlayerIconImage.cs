/*
 * Shows the player's icon on a RawImage, a SpriteRenderer or both, whichever are assigned, and
 * reloads it on every OnIconUpdate after the first player init.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class PlayerIconImage : PlayerUIBase
{
    public RawImage myImage;
    public SpriteRenderer mySprite;

    protected override void Init()
    {
        UpdateUI();
        MeManager.MainPlayer.OnIconUpdate += MainPlayer_OnIconUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if(MeManager.MainPlayer != null)
        {
            MeManager.MainPlayer.OnIconUpdate -= MainPlayer_OnIconUpdate;
        }
    }

    private void UpdateUI()
    {
        // One path feeds both targets, and an unassigned target is skipped.
        var iconPath = Common.Formula.GetPlayerIcon(MeManager.MainPlayer.Icon);
        if(myImage != null)
        {
            myImage.texture = ResourceManager.Instance.LoadTexture(iconPath);
        }

        if(mySprite != null)
        {
            mySprite.sprite = ResourceManager.Instance.LoadSpriteStandalone(iconPath);
        }
    }

    private void MainPlayer_OnIconUpdate()
    {
        UpdateUI();
    }
}
