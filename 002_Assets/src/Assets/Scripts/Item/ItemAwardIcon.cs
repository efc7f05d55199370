/*
 * Shows one award entry. The first Init creates an item icon under mySlot, and later calls
 * re-initialize that same icon. Each call sets the amount as bottom text and makes a click open
 * the item info dialog through the window switch path. It also fills the optional name label and
 * the optional Agiotage block.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class ItemAwardIcon : MonoBehaviour
{
    public Transform mySlot;
    public GameObject myAgiotageObj;
    public Image myAgioIcon;
    public Text myAgioCountText;
    public Text myNameText;

    ItemIcon myItemIcon;

    protected CSLeaker __leaker;

    void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }

    public virtual void Init(AwardData data)
    {
        var info = ItemManager.Instance.GetInfo(data.Id);
        // The inner icon is created once per component, so repeated Init calls do not stack new
        // icons under mySlot.
        if (myItemIcon == null)
        {
            myItemIcon = ItemIconManager.Instance.Instantiate(info, mySlot, false);
            myItemIcon.SetBottomCount(data.Amount);
        }
        else
        {
            myItemIcon.Init(info);
            myItemIcon.SetBottomCount(data.Amount);
        }
        myItemIcon.SetClickSwitchToInfoDialog();

        if (myNameText != null) myNameText.text = LanguageManager.Instance.GetText(info.Name);
        if (myAgiotageObj != null)
        {
            // The block shows only for a positive Agiotage, using the icon of item AgiotageId and
            // the Agiotage value as its count.
            if (data.Agiotage > 0)
            {
                myAgiotageObj.SetActive(true);
                var agiotageInfo = ItemManager.Instance.GetInfo(data.AgiotageId);
                myAgioIcon.sprite = ResourceManager.Instance.LoadSprite(agiotageInfo.Icon);
                myAgioCountText.text = data.Agiotage.ToString();
            }
            else
            {
                myAgiotageObj.SetActive(false);
            }
        }
    }
}
