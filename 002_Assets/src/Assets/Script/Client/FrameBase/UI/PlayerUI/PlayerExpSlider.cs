/*
 * Sets a slider once, at the first player init, to the progress within the current level.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class PlayerExpSlider : PlayerUIBase
{
    public Slider mySlider;

    protected override void Init()
    {
        int current = MeManager.MainPlayer.GetItemAmount(Const.PlayerExpItemId);
        current -= LevelExpManager.Instance.GetExp(LevelExpManager.PLAYER_LEVEL_UP_ID, MeManager.MainPlayer.Level);
        var max = LevelExpManager.Instance.GetLevelUpExp(LevelExpManager.PLAYER_LEVEL_UP_ID, MeManager.MainPlayer.Level);
        // E.g. an item amount of 1500, minus a GetExp of 1000, over a GetLevelUpExp of 2000, gives
        // 0.25.
        mySlider.value = (current * 1f / max);
    }
}
