/*
 * Fills a stage popup with the stage's name, icon and description, each only if its widget is
 * assigned, and pins the popup to the stage object. It then passes the stage to every StageUI on
 * the same GameObject so that each part can set itself up.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageDialog : MonoBehaviour
{
    public AttachToObject3dUI myAttach;
    public Text myStageName;
    public Image myStageImage;
    public Text myStageDesc;

    public void Init(MyWorldStage stage)
    {
        if (myAttach != null)
        {
            myAttach.myAttachObject = stage.gameObject;
        }

        if (myStageName != null)
        {
            myStageName.text = Common.Formula.GetEcEntityName(stage.myEntity.ClassId);
        }

        if (myStageImage != null)
        {
            myStageImage.sprite = ResourceManager.Instance.LoadSprite(stage.myIcon);
        }

        if (myStageDesc != null)
        {
            myStageDesc.text = Common.Formula.GetEcEntityDesc(stage.myEntity.ClassId);
        }

        // GetComponents finds StageUI parts only on this GameObject, not on its children.
        StageUI[] stage_uis = GetComponents<StageUI>();
        foreach (StageUI ui in stage_uis)
        {
            ui.Init(stage);
        }
    }
}
