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
        Rect self = GetComponent<RectTransform>().rect;
        float dx = (rt.rect.width + self.width) / 2 + myGap;
        float dy = (rt.rect.height + self.height) / 2 + myGap;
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
