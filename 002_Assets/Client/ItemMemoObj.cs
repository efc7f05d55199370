/*
 * Fills an item tooltip with its icon, amount, name and description, and places it next to a
 * target RectTransform. The id overload looks these up and hands them to the text overload. That
 * overload shows the panel and offsets it from the target's position by half of both world-space
 * sizes plus a scaled gap.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

// 物品说明浮窗：摆在 rt 的 posType 一侧（默认右侧）
public class ItemMemoObj : MonoBehaviour
{
    public Image myIcon;
    public Text myNameText;
    public Text myDescText;
    public Text myAmountText;
    public float myGap = 10;

    public void Show(RectTransform rt, int collectionId, int amount, UIRelPosType? posType)
    {
        myIcon.sprite = ResourceManager.Instance.LoadSprite(ItemManager.Instance.GetInfo(collectionId).Icon);
        myAmountText.text = amount.ToString();
        Show(rt, Formula.GetItemName(collectionId), Formula.GetItemDesc(collectionId), posType);
    }

    public void Show(RectTransform rt, string name, string desc, UIRelPosType? posType)
    {
        myNameText.text = name;
        myDescText.text = desc;
        gameObject.SetActive(true);
        RectTransform selfRt = GetComponent<RectTransform>();
        Rect self = selfRt.rect;
        Vector3 selfScale = selfRt.lossyScale;
        Vector3 rtScale = rt.lossyScale;
        // Example: a target 100 wide and a tooltip 200 wide, both at lossy scale 1, with a gap of
        // 10, give dx = (100 + 200) / 2 + 10 = 160. With centered pivots, their edges then sit 10
        // apart.
        float dx = (rt.rect.width * rtScale.x + self.width * selfScale.x) / 2 + myGap * selfScale.x;
        float dy = (rt.rect.height * rtScale.y + self.height * selfScale.y) / 2 + myGap * selfScale.y;
        switch (posType ?? UIRelPosType.Right)
        {
            case UIRelPosType.Left:
                transform.position = rt.position + Vector3.left * dx;
                break;
            case UIRelPosType.Above:
                transform.position = rt.position + Vector3.up * dy;
                break;
            case UIRelPosType.Below:
                transform.position = rt.position + Vector3.down * dy;
                break;
            default:
                transform.position = rt.position + Vector3.right * dx;
                break;
        }
    }
}
