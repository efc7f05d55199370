/*
 * Shows the player's level as "Lv.N", set on each player update and on each OnLevelUpdate event.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class PlayerLevelText : PlayerUIBase
{
    public Text myText;

    private void Awake()
    {
        MeManager.MainPlayer.OnLevelUpdate += MainPlayer_OnLevelUpdate;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MeManager.MainPlayer.OnLevelUpdate -= MainPlayer_OnLevelUpdate;
    }

    protected override void HandlePlayerUpdate()
    {
        myText.text = string.Format("Lv.{0}", MeManager.MainPlayer.Level);
    }

    /// <summary>
    /// Ignores the event argument and reads Level from the player again.
    /// </summary>
    private void MainPlayer_OnLevelUpdate(int obj)
    {
        myText.text = string.Format("Lv.{0}", MeManager.MainPlayer.Level);
    }
}
