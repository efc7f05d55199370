/*
 * Plays hit feedback when a damage entity starts. It tells the target's MyBattle about the damage
 * and the caster's MyBattle about the hit. It then plays the common playable plus one of the
 * block, crit or plain damage playables, each from the target toward the caster.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;

public class MyDamage : MyComponent<DamageComponent, DamageComponentInfo>
{
    [Tooltip("受创伤害为0是是否播放飘血效果（部分受创仅作为触发其它效果使用，不飘血）")]
    public bool myShowZeroDamage = true;

    [Tooltip("无论是否暴击，是否档格，都播放的效果")]
    public GameObject myCommonPlayable;//非依赖的暴击/档格相关的显示

    [Tooltip("仅当没有暴击并且没有档格的时候播放")]
    public GameObject myDamagePlayable;

    [Tooltip("仅档格的时候播放")]
    public GameObject myBlockPlayable;

    [Tooltip("仅暴击的时候播放")]
    public GameObject myCritPlayable;

    private void Start()//按照order，角色adapter这时应该已经插入了
    {
        // 自己被攻击的表现
        MyEntity target = myContainer.GetEntity(Component.TargetId);
        target.GetComponent<MyBattle>().FireDamageEvent(this);
        // 这个damage是来自于技能的发动者，技能在类型为skill的action里创建
        MySkill skill = myContainer.GetEntity(Component.SkillId).GetComponent<MySkill>();
        // 技技能发动者发动的伤害，这个地方不去做飞血，统一经过MyBattle做统一处理
        skill.mySource.GetComponent<MyBattle>().FireHitEvent(this);

        var grid = myContainer.myRootEntity.GetComponent<MyGridGround>();
        // The damage area's rotation and offset are relative to the skill's rotation, so a skill
        // facing another way turns and shifts the area with it.
        var rot = skill.transform.rotation * Component.DamageRot;
        var pos = grid.GridToPos(Component.Pos) + skill.transform.rotation * Component.DamageOffset; ;
        // Position and rotation reach the playables as named parameters.
        var para = new Dictionary<string, object>();
        para.Add(MyPlayableUtility.ParamDamagePos, pos); // 区域的坐标，没有target的情况下
        para.Add(MyPlayableUtility.ParamDamageRot, rot); // 区域的朝向，没有target的情况下
        if (myCommonPlayable != null)
        {
            MyPlayableUtility.PlayPlayable(
                myCommonPlayable, target.gameObject, skill.mySource.gameObject, 1, null, para);
        }
        // Block wins over crit: with both flags set, only the block playable plays. If the chosen
        // prefab is unset, the next branch is tried instead.
        if (Component.Block && myBlockPlayable != null) // block
        {
            MyPlayableUtility.PlayPlayable(
                myBlockPlayable, target.gameObject, skill.mySource.gameObject, 1, null, para);
        }
        else if(Component.Crit && myCritPlayable != null) // crit
        {
            MyPlayableUtility.PlayPlayable(
                myCritPlayable, target.gameObject, skill.mySource.gameObject, 1, null, para);
        }
        else if (myDamagePlayable != null) // default
        {
            MyPlayableUtility.PlayPlayable(
                myDamagePlayable, target.gameObject, skill.mySource.gameObject, 1, null, para);
        }
    }
}
