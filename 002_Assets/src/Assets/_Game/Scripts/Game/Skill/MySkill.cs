/*
 * View side of a skill cast. It resolves the caster and target through the container and turns the
 * caster toward the skill direction. It then plays the skill playable and tells the caster's
 * MySkillAgent the skill applied. On removal it destroys any temporary target object and reports
 * the end.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;

public class MySkill : MyComponent<SkillComponent, SkillComponentInfo>
{
    public GameObject myPlayablePrefab;
    public Dictionary<int, MyHit> myHitDict = new Dictionary<int, MyHit>(); // 用来保存置于SourceObj下的MyHitComponent

    #region 辅助属性
    private MyEntity _mySource;
    public MyEntity mySource
    {
        get
        {
            if (_mySource == null)
            {
                _mySource = myContainer.GetEntity(Component.SourceInfo.Id); // 技能的发动者
            }
            return _mySource;
        }
    }

    private MyEntity _myTarget;
    public MyEntity myTarget
    {
        get
        {
            // Ids of 0 or below mean there is no target entity; a failed lookup is retried on each
            // access.
            if (_myTarget == null && Component.TargetId > 0)
            {
                _myTarget = myContainer.GetEntity(Component.TargetId);
            }
            return _myTarget;
        }
    }

    private GameObject _myTmpTargetGo; // 因为playable是需要target参数的，测试先需要预先创建，冗余占用内存
    public GameObject myTargetGo // 获取target的对象，entity或者pos临时对象
    {
        get
        {
            // Entity-targeted skills with a live target use that entity. All others get an empty
            // object at the grid TargetPos, created once and reused.
            if(Info.SkillTargetType == SkillTargetType.Entity && myTarget != null)
            {
                return myTarget.gameObject;
            }
            //否则使用临时对象，策划知道就是如此
            if(_myTmpTargetGo == null)
            {
                _myTmpTargetGo = new GameObject($"skill_{Component.Entity.Id}_target");
                _myTmpTargetGo.transform.position = myContainer.myRootEntity.GetComponent<MyGridGround>().GridToPos(Component.TargetPos);
            }
            return _myTmpTargetGo;
        }
    }
    #endregion

    private void Start()
    {
        Quaternion turn;
        if(Info.RangeType == SkillRangeType.Near) //角色朝向
        {
            turn = myGridTransform.myGround.DirToRotation(myGridTransform.Direction);
        } else //朝向目标点（实体位置或者配置）
        {
            turn = Quaternion.LookRotation(myTargetGo.transform.position - mySource.transform.position);
        }

        // A positive result from Turn means the caster is rotating, so playing waits 0.15 seconds
        // before DoAfterTurn runs.
        if(mySource.GetComponent<MoveAgent>().Turn(turn, -1f) > 0) //可能需要转向，延迟技能执行
        {
            Invoke("DoAfterTurn", 0.15f); // 转换角度时间
            return;
        }
        DoAfterTurn();
    }

    private void DoAfterTurn() //指定施法方向播放特效
    {
        MyPlayableUtility.PlayPlayable(myPlayablePrefab, mySource.gameObject,
            myTargetGo, 1, this);

        // action执行中，比如普通攻击，冲刺，但是这不是该component的职责范围，剥离掉，可以由统一的skillagent代理
        if (Component.SkillIndex >= 0)
        {
            // Only skills with a non-negative SkillIndex notify the agent, matching the end notice
            // in OnRemove.
            mySource.GetComponent<MySkillAgent>().NotifySkillApply(this);
        }
    }

    private void OnRemove()
    {
        if (_myTmpTargetGo != null)
        {
            Destroy(_myTmpTargetGo);
        }

        if (Component.SkillIndex >= 0 && mySource != null)
        {
            mySource.GetComponent<MySkillAgent>().NotifySkillEnd(this);
        }
    }
}
