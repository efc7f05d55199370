using Common;
using UnityEngine;
using UnityEngine.UI;

public class PlayerExpSlider : PlayerUIBase
{
    public Slider mySlider;

    protected override void Init()
    {
        int current = MeManager.MainPlayer.GetItemAmount(Const.PlayerExpItemId);
        current -= LevelExpManager.Instance.GetExp(1, MeManager.MainPlayer.Level);
        var max = LevelExpManager.Instance.GetLevelUpExp(1, MeManager.MainPlayer.Level);
        mySlider.value = (current * 1f / max);
    }
}
