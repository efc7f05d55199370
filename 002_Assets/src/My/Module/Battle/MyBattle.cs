/*
 * Battle view component that initialises the optional HP slider with the entity and raises damage
 * and hit events. Each event is raised inside try/catch, so a handler's exception is logged with
 * both class ids instead of reaching the caller. Handlers after the throwing one in the same
 * invocation list do not run.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyBattle : MyComponent<BattleComponent>
{
    public HpSpriteSlider myHpSlider;
    public List<Collider> myRtColliders;

    public StatusGrid myStatusGrid;

    protected override void InitImpl(bool newEntity)
    {
        if (myHpSlider != null)
        {
            myHpSlider.Init(myEntity);
        }
    }

    public event Action<MyBattle, MyDamage> OnDamage;
    public event Action<MyBattle, MyDamage> OnHit;

    public void FireDamageEvent(MyDamage damage)
    {
        try
        {
            OnDamage?.Invoke(this, damage);
        }
        catch (Exception e)
        {
            LogUtils.Exception($"MyBattle OnDamage exception, classId:{myEntity.ClassId} damageClassId:{damage.myEntity.ClassId}", e);
        }
    }

    public void FireHitEvent(MyDamage damage)
    {
        try
        {
            OnHit?.Invoke(this, damage);
        }
        catch (Exception e)
        {
            LogUtils.Exception($"MyBattle OnHit exception, classId:{myEntity.ClassId} damageClassId:{damage.myEntity.ClassId}", e);
        }
    }
}
