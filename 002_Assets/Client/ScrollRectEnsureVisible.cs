/*
 * Shifts the scroll content to bring one item to the anchor origin.
 */
using UnityEngine;
using UnityEngine.UI;

// 滚动列表，让某一项滚到中间
[RequireComponent(typeof(ScrollRect))]
public class ScrollRectEnsureVisible : MonoBehaviour
{
    public void CenterOnItem(RectTransform item)
    {
        RectTransform content = GetComponent<ScrollRect>().content;
        Vector3 pos = content.InverseTransformPoint(item.position);
        // The item's point is measured in content space and negated; an item at (120,-300) gives
        // (-120,300).
        content.anchoredPosition = new Vector2(-pos.x, -pos.y);
    }
}
