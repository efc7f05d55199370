/*
 * Button that sends OperPlayerLeaveGame with the current game container's id when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaveGameBtn : MonoBehaviour
{
    public Button myBtn;

    void Awake()
    {
        myBtn.onClick.AddListener(HandleOnClick);
    }

    private void HandleOnClick()
    {
        OperPlayerLeaveGame.DoOperation(MeManager.MainGame.Container.Id);
    }
}
