/*
 * Puts the weapon on the player's map character when this window opens and takes it off when the
 * window closes.
 */
using Common;
using UnityEngine;

public class CharacterPanelHome : PlayerUIBase, IWindowHandler
{
    public void OnOpen()
    {
        MapRoot.Instance.myMeCharacter.GetComponent<MyEquipAgent>().WearWeapon();
    }

    public void OnClose()
    {
        MapRoot.Instance.myMeCharacter.GetComponent<MyEquipAgent>().TakeoffWeapon();
    }
}
