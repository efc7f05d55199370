/*
 * Row of skill icons for one entity, rebuilt by Init with one GameSkillIcon per skill data entry,
 * in index order. While an entity is set, the row follows the skill agent's apply and end events.
 * Apply moves the current-skill marker onto that skill's icon and enlarges it. End hides the
 * marker and restores the scale when the ending skill is the highlighted one.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class SkillListUI : MonoBehaviour
{
    public GameObject myIconPrefab;
    public Transform myIconSlot;
    public GameObject myCurSkillObj;

    public Vector3 myCurSkillScale = new Vector3(1.1f, 1.1f, 1.1f);

    List<GameSkillIcon> myIconList = new List<GameSkillIcon>();
    MySkillAgent mySkillAgent;

    int myCurIndex = -1;

    public void Init(MyEntity entity)
    {
        // Old icons are destroyed and the old agent unsubscribed before anything new is set up; a
        // null entity leaves the row empty.
        foreach (var icon in myIconList)
        {
            Destroy(icon.gameObject);
        }
        myIconList.Clear();
        ClearListener();
        if (entity == null)
        {
            return;
        }

        mySkillAgent = entity.GetComponent<MySkillAgent>();
        for (int i = 0; i < mySkillAgent.Component.SkillDatas.Count; i++)
        {
            AddIcon(entity, i);
        }
        mySkillAgent.OnSkillApply += MySkillAgent_OnSkillApply;
        mySkillAgent.OnSkillEnd += MySkillAgent_OnSkillEnd;
    }

    private void AddIcon(MyEntity entity, int index)
    {
        GameObject iconObj = UIUtils.Instantiate(myIconPrefab, myIconSlot, false);
        iconObj.SetActive(true);
        var icon = iconObj.GetComponent<GameSkillIcon>();
        icon.Init(entity, index);
        myIconList.Add(icon);
    }

    private void OnDestroy()
    {
        ClearListener();
    }

    void ClearListener()
    {
        if (mySkillAgent != null)
        {
            mySkillAgent.OnSkillApply -= MySkillAgent_OnSkillApply;
            mySkillAgent.OnSkillEnd -= MySkillAgent_OnSkillEnd;
        }
    }

    private void MySkillAgent_OnSkillApply(MySkill skill)
    {
        myCurIndex = skill.Component.SkillIndex;
        myCurSkillObj.SetActive(true);
        // The list index equals the skill index, so the skill index must be below the icon count.
        myCurSkillObj.transform.position = myIconList[myCurIndex].transform.position;
        myIconList[myCurIndex].transform.localScale = myCurSkillScale;
    }

    private void MySkillAgent_OnSkillEnd(MySkill skill)
    {
        if (myCurIndex == skill.Component.SkillIndex)
        {
            myCurSkillObj.SetActive(false);
            if (myCurIndex < myIconList.Count)
            {
                myIconList[myCurIndex].transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Re-inits the icon at skillIndex, appends one when the index is exactly the next slot, and
    /// logs any larger index.
    /// </summary>
    private void Component_OnSkillUpdated(int skillIndex)
    {
        if (skillIndex < myIconList.Count)
        {
            myIconList[skillIndex].Init(mySkillAgent.myEntity, skillIndex);
        }
        else if (skillIndex == myIconList.Count)
        {
            AddIcon(mySkillAgent.myEntity, skillIndex);
        }
        else
        {
            LogUtils.Error(string.Format("skillIndex error:{0} iconCount:{1}", skillIndex, myIconList.Count));
        }
    }
}
