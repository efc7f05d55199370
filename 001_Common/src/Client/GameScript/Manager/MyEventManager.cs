/*
 * Declares static, game-wide events for task, equipment, skill and item changes, each with a Fire
 * method that raises it. Because the events are static, subscribers stay attached until they
 * unsubscribe, whatever object they belong to.
 */
using System;

public class MyEventManager
{
    public static event Action OnTaskUpdate;
    public static void FireTaskUpdate()
    {
        // Raising an event that has no subscribers is skipped, since invoking a null event would
        // throw.
        if (OnTaskUpdate != null)
        {
            OnTaskUpdate();
        }
    }

    public static event Action<int> OnEquipLevelUp;
    public static void FireOnEquipLevelUp(int index)
    {
        if (OnEquipLevelUp != null)
        {
            OnEquipLevelUp(index);
        }
    }

    public static event Action<int> OnEquipUpgrade;
    public static void FireOnEquipUpgrade(int index)
    {
        if (OnEquipUpgrade != null)
        {
            OnEquipUpgrade(index);
        }
    }

    public static event Action<int> OnSkillLevelUp;
    public static void FireOnSkillLevelUp(int index)
    {
        if (OnSkillLevelUp != null)
        {
            OnSkillLevelUp(index);
        }
    }

    public static event Action<int> OnSkillRankUp;
    public static void FireOnSkillRankUp(int index)
    {
        if (OnSkillRankUp != null)
        {
            OnSkillRankUp(index);
        }
    }

    public static event Action OnItemSplit;
    public static void FireOnItemSplit()
    {
        if (OnItemSplit != null)
        {
            OnItemSplit();
        }
    }
}
