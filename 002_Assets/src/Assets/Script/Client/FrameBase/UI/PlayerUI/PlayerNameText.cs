/*
 * Sets the name text once, when the player is first available.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class PlayerNameText : PlayerUIBase
{
    public Text myText;
    
    protected override void Init()
    {
        myText.text = MeManager.MainPlayer.Name;
    }
}
