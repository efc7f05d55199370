/*
 * Item icon that, besides the base red dot, initializes its required SkillCanMergeRedDotItem
 * component with the item's class id.
 */
using UnityEngine;

[RequireComponent(typeof(SkillCanMergeRedDotItem))]
public class ItemIconSkillPiece : ItemIcon
{
    public override void InitRedDot(bool active)
    {
        base.InitRedDot(active);
        GetComponent<SkillCanMergeRedDotItem>().Init(this.myInfo.ClassId);
    }
}
