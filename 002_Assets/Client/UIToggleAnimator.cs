/*
 * Copies its Toggle's state to the target's Animator bool on every change, and also whenever a new
 * target is set.
 */
using UnityEngine;
using UnityEngine.UI;

// 把所在开关的状态同步给 Target 的 Animator（参数 isOn）
[RequireComponent(typeof(Toggle))]
public class UIToggleAnimator : MonoBehaviour
{
    public const string PARAM = "isOn";

    private GameObject myTarget;

    public GameObject Target
    {
        get
        {
            return myTarget;
        }
        set
        {
            myTarget = value;
            Refresh(GetComponent<Toggle>().isOn);
        }
    }

    void Awake()
    {
        GetComponent<Toggle>().onValueChanged.AddListener(Refresh);
    }

    private void Refresh(bool isOn)
    {
        if (myTarget != null)
        {
            // The target must have an Animator component.
            myTarget.GetComponent<Animator>().SetBool(PARAM, isOn);
        }
    }
}
