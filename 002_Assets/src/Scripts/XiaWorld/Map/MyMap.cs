/*
 * Map root component. Instance points at the enabled MyMap and is cleared when it is disabled.
 */
using UnityEngine;

public class MyMap : MyComponent<Common.MapComponent, Common.MapComponentInfo>
{
    public static MyMap Instance;

    [Tooltip("逻辑物件的起始id")]
    public int EditorLogicIdStart;

    private void OnEnable()
    {
        Instance = this;
    }

    private void OnDisable()
    {
        Instance = null;
    }
}
