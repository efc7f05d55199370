/*
 * Small battle display components: an HP bar driven by BattleComponent events, one status icon per
 * active status, group alpha fading over sprites, and a position follower. HpSpriteSlider shows
 * nothing until it is given an entity through Init, and it unhooks its handler in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

// 战斗角色头上的血条：myFill 按血量比例横向缩放
public class HpSpriteSlider : MonoBehaviour
{
    public Transform myFill;

    private BattleComponent myBattle;

    public void Init(MyEntity entity)
    {
        myBattle = entity.Entity.GetComponent<BattleComponent>();
        myBattle.OnHpUpdate += Battle_OnHpUpdate;
        // Called once right away so the bar shows the current HP before any change event arrives.
        Battle_OnHpUpdate(myBattle, myBattle.Hp);
    }

    private void OnDestroy()
    {
        if (myBattle != null)
        {
            myBattle.OnHpUpdate -= Battle_OnHpUpdate;
        }
    }

    private void Battle_OnHpUpdate(BattleComponent comp, int hp)
    {
        float maxHp = comp.PropComponent.GetProp(PropType.MaxHp);
        // Example: hp 30 and MaxHp 120 give an x scale of 0.25; a MaxHp of zero or less gives an
        // empty bar instead of dividing by zero.
        myFill.localScale = new Vector3(maxHp > 0 ? hp / maxHp : 0, 1, 1);
    }
}

// 战斗角色身上的状态图标，一个状态一个
public class StatusGrid : MonoBehaviour
{
    public GameObject myIconPrefab;

    private Dictionary<MyStatus, GameObject> myIcons = new Dictionary<MyStatus, GameObject>();

    public void StatusStart(MyStatus status)
    {
        GameObject icon = UIUtils.Instantiate(myIconPrefab, transform, false);
        icon.SetActive(true);
        icon.GetComponent<SpriteRenderer>().sprite = ResourceManager.Instance.LoadSprite(Formula.GetEcEntityIcon(status.myEntity.ClassId));
        // Keyed by status so StatusEnd can find and destroy the matching icon.
        myIcons[status] = icon;
    }

    public void StatusEnd(MyStatus status)
    {
        if (myIcons.TryGetValue(status, out GameObject icon))
        {
            Destroy(icon);
            myIcons.Remove(status);
        }
    }
}

// 一个角色的所有精灵，一起调透明度、淡入淡出
public class SpriteRendererList : MonoBehaviour
{
    public List<SpriteRenderer> myRenderers;
    public float myFadeTime = 0.5f;

    private float myAlpha = 1;

    public float Alpha
    {
        get
        {
            return myAlpha;
        }
        set
        {
            myAlpha = value;
            foreach (SpriteRenderer renderer in myRenderers)
            {
                Color color = renderer.color;
                color.a = value;
                renderer.color = color;
            }
        }
    }

    public void FadeIn()
    {
        Fade(1);
    }

    public void FadeOut()
    {
        Fade(0);
    }

    private void Fade(float to)
    {
        // Stopping the running fade first keeps two fades from writing alpha at once; starting
        // from the current Alpha lets a reversed fade continue from where the last one stopped.
        StopAllCoroutines();
        StartCoroutine(DoFade(Alpha, to));
    }

    private IEnumerator DoFade(float from, float to)
    {
        for (float t = 0; t < myFadeTime; t += Time.deltaTime)
        {
            // Example: fading from 1 to 0 over 0.5 seconds, at t 0.25 alpha is 0.5.
            Alpha = Mathf.Lerp(from, to, t / myFadeTime);
            yield return 0;
        }
        // Sets the exact target, since the loop exits before t reaches myFadeTime.
        Alpha = to;
    }
}

// 跟着目标的位置走
public class FollowPosition : MonoBehaviour
{
    private GameObject myTarget;

    public void SetFollowTarget(GameObject target)
    {
        myTarget = target;
    }

    void LateUpdate()
    {
        if (myTarget != null)
        {
            transform.position = myTarget.transform.position;
        }
    }
}
