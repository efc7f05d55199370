/*
 * Base for stage dialog parts; StageDialog calls Init on each part with the stage being shown.
 */
using UnityEngine;

public class StageUI : MonoBehaviour
{
    public virtual void Init(MyWorldStage stage)
    {
    }
}
