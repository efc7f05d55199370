/*
 * While enabled, registers an award handler that accepts award messages from the end of the
 * current game, using the same checks as GameAwardPanel, but displays nothing. Every other message
 * returns false.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class GameLosePanel : GameUIBase
{
    void OnEnable()
    {
        AwardManager.Instance.RegisterHandler(HandleAward);
    }

    void OnDisable()
    {
        if (AwardManager.Instance != null)
        {
            AwardManager.Instance.RemoveHandler(HandleAward);
        }
    }

    private bool HandleAward(PlayerAwardMsg msg)
    {
        if (msg.SourceData.SourceOperate != Common.SourceOperate.GameEnd)
        {
            return false;
        }
        var data = msg.SourceData as Common.AsGameEnd;
        if (data == null)
        {
            return false;
        }
        if (data.GameId != MeManager.MainGame.Container.Id)
        {
            return false;
        }
        return true;
    }
}
