/*
 * Plays a hit's effects: an optional playable on its own object, and an optional scope playable at
 * each configured cell. A coroutine spawns the scope playables in order on a timeline, and the
 * temporary objects are destroyed on removal.
 */
using Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyHit : MyComponent<HitComponent, HitComponentInfo>
{
    public GameObject myPlayable;
    public GameObject myScopePlayable;

    [Tooltip("playable的source是技能的source，target是受创目标")]
    public GameObject mySourceToDamagePlayable;

    private MySkill _Skill;
    public MySkill Skill
    {
        get
        {
            if (_Skill == null)
            {
                // If the skill entity is gone, Skill stays null and the lookup repeats on the next
                // access.
                _Skill = myContainer.GetEntity(Component.SkillId)?.GetComponent<MySkill>();
            }
            return _Skill;
        }
    }

    private List<GameObject> myScopeTmpObjs = new List<GameObject>();

    private void Start()
    {
        if (myPlayable != null)
        {
            MyPlayableUtility.PlayPlayable(
                myPlayable, gameObject, gameObject, 1, null);
        }
        if (myScopePlayable != null)
        {
            StartCoroutine(DoPlayScopePlayable());
        }
    }

    private IEnumerator DoPlayScopePlayable()
    {
        float lastDelay = 0;
        foreach (HitScopCfg scope in Info.Scope)
        {
            // Delays count from the start, so each wait is the gap since the previous scope:
            // delays 0.2, 0.5, 0.5 wait 0.2, then 0.3, then none.
            float waitTime = scope.Delay - lastDelay;
            if (waitTime > 0)
            {
                yield return new WaitForSeconds(waitTime);
            }

            lastDelay = scope.Delay;

            // 用实体的朝向转换scope的坐标
            var dst = Component.GridTransform.LocalToWorldPos(scope.Pos);
            // Scope cells are relative to the entity's grid facing; the resulting world cell
            // becomes a local position under the entity's parent.
            var position = Component.GridTransform.GridGround.GridToPos(dst);
            GameObject go = new GameObject("tmp_scope_obj");
            go.transform.SetParent(myEntity.transform.parent);
            go.transform.localPosition = position;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            myScopeTmpObjs.Add(go);

            MyPlayableUtility.PlayPlayable(myScopePlayable,
                go, go, 1, null);
        }
    }

    private void OnRemove()
    {
        foreach (GameObject go in myScopeTmpObjs)
        {
            Destroy(go);
        }
    }
}
