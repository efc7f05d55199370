/*
 * Button that asks to move the player from the current map container to the map type set on it.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class MapSwitchBtn : MonoBehaviour
{
    public MapType myMapType;
    public Button myButton;

    private void Awake()
    {
        myButton.onClick.AddListener(HandleOnClick);
    }

    private void HandleOnClick()
    {
        OperPlayerSwitchMap.DoOperation(MapRoot.Instance.myContainer.Id, myMapType);
    }
}
