/*
 * Level-up material entry that shows the owned count under the item icon, in red when none are
 * owned, and the experience one copy adds.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipPanelLevelUpPanelMaterialItem : MonoBehaviour
{
    public ItemIcon myIcon;
    public Text myAddText;
    protected CSLeaker __leaker;

    void Awake()
    {
        myIcon.SetClickPopupInfoDialog();
        __leaker = CSLeaker.Create(this);
    }

    public void Init(int itemId, int addExp)
    {
        int count = MeManager.MainPlayer.GetItemAmount(itemId);
        Color color = count == 0 ? GlobalColors.Instance.Red : GlobalColors.Instance.Black;
        myIcon.Init(itemId, true).SetBottomText(GlobalColors.WrapColor($"{count}", color));
        myAddText.text = $"+{addExp}";
    }
}
