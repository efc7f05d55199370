/*
 * Button that pops up the player bag panel; the static Instance points at the last awakened copy
 * and is cleared when any copy is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerBagIcon : MonoBehaviour {
    public static PlayerBagIcon Instance;
    public Button myBtn;

    private void Awake()
    {
        Instance = this;
        myBtn.onClick.AddListener(HandleOnClick);
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    private void HandleOnClick()
    {
        WindowManager.Instance.Popup(WindowName.PLAYER_BAG_PANEL, true);
    }
}
