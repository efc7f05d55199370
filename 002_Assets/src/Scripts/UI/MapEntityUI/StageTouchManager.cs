/*
 * Tracks which stages the main character is touching and picks one current stage among them. Touch
 * and leave events from the map control add stages to or remove them from a list and subscribe to
 * their state changes, and every such change re-runs the selection. Update also re-runs it each
 * frame while more than one stage is touched, since relative distances change as the character
 * moves. The chosen stage gets a scaled highlight and an optional playable, and OnTouchStage
 * reports the previous and the new stage.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageTouchManager : MonoBehaviour
{
    public static StageTouchManager Instance;

    [Tooltip("标注当前碰触物件的光效，会根据物体的size进行缩放，默认半径为1")]
    public GameObject myTouchEffect;

    private MyPlayable myTouchPlayable;

    private MyWorldStage myTouchStage;

    public event System.Action<MyWorldStage, MyWorldStage> OnTouchStage;

    private List<MyWorldStage> myTouchStageList = new List<MyWorldStage>();

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        MapControlManager.Instance.OnEntityTouch += Instance_OnEntityTouch;
        MapControlManager.Instance.OnEntityLeave += Instance_OnEntityLeave;

        // Replays touches that happened before this Start so that none are missed.
        foreach (MyEntity item in MapControlManager.Instance.myTouchEntityList)
        {
            Instance_OnEntityTouch(item);
        }
    }

    private void OnDestroy()
    {
        Instance = null;

        if (MapControlManager.Instance != null)
        {
            MapControlManager.Instance.OnEntityTouch -= Instance_OnEntityTouch;
            MapControlManager.Instance.OnEntityLeave -= Instance_OnEntityLeave;
        }

        // Unsubscribes from every stage still listed so that none keeps calling into this
        // destroyed manager.
        foreach (MyWorldStage stage in myTouchStageList)
        {
            if (stage != null)
			{
				stage.OnStateUpdate -= HandleOnStateUpdate;
			}
        }
    }

    private void Update()
    {
        // With a single stage the choice only changes on touch, leave or state events, which
        // already call UpdateCurStage.
        if (myTouchStageList.Count > 1)
        {
            UpdateCurStage();
        }
    }

    private bool CanTouch(MyWorldStage stage)
    {
        if (!stage.myCanTouch)
        {
            return false;
        }

        if (!stage.Component.IsActive())
        {
            return false;
        }

        return true;
    }

    private void Instance_OnEntityTouch(MyEntity entity)
    {
        MyWorldStage stage = entity.GetComponent<MyWorldStage>();
        if (stage == null)
        {
            return;
        }

        myTouchStageList.Add(stage);
        stage.OnStateUpdate += HandleOnStateUpdate;

        UpdateCurStage();
    }

    private void HandleOnStateUpdate(MyWorldStage stageComp)
    {
        UpdateCurStage();
    }

    private void Instance_OnEntityLeave(MyEntity entity)
    {
        MyWorldStage stage = entity.GetComponent<MyWorldStage>();
        if (stage == null)
        {
            return;
        }

        myTouchStageList.Remove(stage);
        stage.OnStateUpdate -= HandleOnStateUpdate;

        UpdateCurStage();
    }

    private void UpdateCurStage()
    {
        // The first pass keeps only touchable stages at the highest priority: a higher priority
        // clears the kept list, and an equal one joins it.
        int maxPriority = int.MinValue;
        List<MyWorldStage> tempStageList = new List<MyWorldStage>();
        foreach (MyWorldStage stage in myTouchStageList)
        {
            if (CanTouch(stage))
            {
                if (stage.myTouchPriority >= maxPriority)
                {
                    if (stage.myTouchPriority > maxPriority)
                    {
                        maxPriority = stage.myTouchPriority;
                        tempStageList.Clear();
                    }
                    tempStageList.Add(stage);
                }
            }
        }

        //按距离判定。
        float minDistance = float.MaxValue;
        float targetSize = 0.5f;
        MyWorldStage targetStage = null;
        foreach (MyWorldStage stage in tempStageList)
        {
            // Needs the main character to exist whenever any candidate remains.
            float dist = Vector3.Distance(MapRoot.Instance.myMeCharacter.myTransform.Position, stage.myTransform.Position);

            // Without MySizeCfg a radius of 0.5 is assumed, and this radius also scales the
            // highlight.
            float size = 0.5f;
            MySizeCfg sizeCfg = stage.GetComponent<MySizeCfg>();
            if (sizeCfg != null)
            {
                size = sizeCfg.myRadius;
            }
            // Distance is measured in stage radii, so larger stages win sooner; for example,
            // distance 3 with radius 2 gives 1.5 and beats distance 1 with radius 0.5, which gives
            // 2.
            dist /= size;

            if (dist < minDistance)
            {
                minDistance = dist;
                targetStage = stage;
                targetSize = size;
            }
        }

        // When the choice is unchanged, including staying null, there is no effect change, no
        // playable and no event.
        if (myTouchStage == targetStage)
        {
            return;
        }

        MyWorldStage preTouchStage = myTouchStage;

        myTouchStage = targetStage;

        if (myTouchStage != null && myTouchStage.myShowTouchEffect)
        {
            myTouchEffect.transform.position = myTouchStage.transform.position;
            // The effect is radius 1 at scale 1, so scaling it by the radius matches the stage
            // size.
            myTouchEffect.transform.localScale = Vector3.one * targetSize;
            myTouchEffect.SetActive(true);
        }
        else
        {
            myTouchEffect.SetActive(false);
        }

        if (myTouchPlayable != null)
        {
            // The old playable is stopped before a new one may start, so at most one runs at a
            // time.
            myTouchPlayable.Stop(false);
            myTouchPlayable = null;
        }

        if (myTouchStage != null && myTouchStage.myTouchPlayablePrefab != null)
        {
            myTouchPlayable = MyPlayableUtility.PlayPlayable(myTouchStage.myTouchPlayablePrefab, myTouchStage.gameObject, myTouchStage.gameObject);
        }

        OnTouchStage?.Invoke(preTouchStage, myTouchStage);
    }
}
