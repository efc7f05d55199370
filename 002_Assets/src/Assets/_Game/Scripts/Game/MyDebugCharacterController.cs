/*
 * Shows its click object only when a debug center exists; a click makes this entity the one the
 * debug center controls.
 */
using Common;
using UnityEngine;

public class MyDebugCharacterController : MyComponent<DebugCharacterControllerComponent>
{
    public GameObject myClickObj;

    private void Start()
    {
        if(MyGameDebugCenter.Instance != null)
        {
            myClickObj.SetActive(true);
        }
    }

    private void OnClick(Vector3 pos)
    {
        MyGameDebugCenter.Instance.myControlEntity = myEntity;
    }
}
