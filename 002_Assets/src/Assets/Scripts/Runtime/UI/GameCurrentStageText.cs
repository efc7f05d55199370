/*
 * Once the game is initialised, fills the text with the name of the current game's stage.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class GameCurrentStageText : GameUIBase
{
    public MultiLanguageText myText;

    protected override void Init()
    {
        base.Init();
        myText.Format(Formula.GetStageName(MeManager.MainGame.StageId));
    }
}
