/*
 * Name label shown over one map entity. Init fills in the entity's name and level, tints an
 * optional image by the level gap to the main player, and pins the label to the entity's object.
 * Clicking the optional button reports the entity as clicked to the map control.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using DG.Tweening;

public class EntityNameUI : MonoBehaviour
{
    public Text myText;
    public Text myLevelText;
    [Tooltip("根据玩家和目标的等级差来标颜色的image")]
    public Image myColoredImage;
    public AttachToObjUI myAttach;

    //在预制体中的Btn
    public Button myBtn;

    /// <summary>
    /// Set by Init and null until then, so a click before Init reports null.
    /// </summary>
    public MyEntity myEntity { get; set; }
    public CanvasGroup myCanvasGroup;

    [Tooltip("难度颜色等级修正")]
    public int DifficultyFix = 0;

    public void Init(MyEntity entity, EntityNameCfg cfg)
    {
        myEntity = entity;

        myText.text = Common.Formula.GetEcEntityName(entity.Entity.ClassId);

        // An entity without a MyLevel component shows level 0 and is colored as level 0.
        int level = 0;
        MyLevel levelCmp = entity.GetComponent<MyLevel>();
        if (levelCmp != null)
        {
            level = (int)levelCmp.Component.Level;
        }

        if (myLevelText != null)
        {
            myLevelText.text = level.ToString();
        }

        if (myColoredImage != null)
        {
            // DifficultyFix shifts the computed difficulty before the clamp to 0..7; for example,
            // a difficulty of 6 with a fix of 3 gives 9, which is clamped to 7.
            int difficulty = (int)Common.Formula.CalcDifficulty(MeManager.MainPlayer.Level, level) + DifficultyFix;
            difficulty = Mathf.Clamp(difficulty, 0, 7);
            myColoredImage.color = GlobalColors.Instance.GetColorByDifficulty((Common.Difficulty)difficulty);
        }
        if (myAttach != null)
        {
            myAttach.myAttachObject = entity.gameObject;
        }
    }

    private void Awake()
    {
        if (myBtn != null)
        {
            myBtn.onClick.AddListener(HandleOnClick);
        }
    }

    private void HandleOnClick()
    {
        MapControlManager.Instance.FireEntityClick(myEntity);
    }

    public void SetAlpha(float alpha)
    {
        if (myCanvasGroup != null)
        {
            myCanvasGroup.alpha = alpha;
        }
    }
}
