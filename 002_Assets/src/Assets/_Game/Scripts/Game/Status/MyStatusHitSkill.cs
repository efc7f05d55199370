/*
 * Status view over StatusHitSkillComponent and its info; nothing beyond base.
 */
using Common;
using UnityEngine;

public class MyStatusHitSkill : MyStatusBase<StatusHitSkillComponent, StatusHitSkillComponentInfo>
{
}
