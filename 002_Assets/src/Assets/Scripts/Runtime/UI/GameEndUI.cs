/*
 * Shows the win or lose effect at the end of a game, and keeps the player's level and exp amount
 * as read in Start so GameAwardPanel can start from them. The effect needs both the game-end flag
 * and a game result. Start handles whichever is already present and subscribes for the other, and
 * TryShowGameResult returns until both hold. The effect then appears after a 0.8 second delay, and
 * OnDestroy removes both subscriptions.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameEndUI : MonoBehaviour
{
    public GameObject myWinEffect;
    public GameObject myLoseEffect;

    public int myLevel;
    public int myExp;

    private void Start()
    {
        myLevel = MeManager.MainPlayer.Level;
        myExp = MeManager.MainPlayer.GetItemAmount(Common.Const.PlayerExpItemId);
        if (GamePlayManager.Instance.IsGameEnd)
        {
            Instance_OnGameEnd();
        }
        else
        {
            GamePlayManager.Instance.OnGameEnd += Instance_OnGameEnd;
        }
        if (MeManager.Instance.GameResult != null)
        {
            HandleGameResultUpdate();
        }
        else
        {
            MeManager.Instance.OnGameResultUpdate.AddListener(HandleGameResultUpdate);
        }
    }

    private void Instance_OnGameEnd()
    {
        TryShowGameResult();
    }

    private void HandleGameResultUpdate()
    {
        TryShowGameResult();
    }

    public void TryShowGameResult()
    {
        if (MeManager.Instance.GameResult == null || !GamePlayManager.Instance.IsGameEnd)
        {
            return;
        }
        StartCoroutine(DelayShowGameResult());
    }

    private IEnumerator DelayShowGameResult()
    {
        yield return new WaitForSeconds(0.8f);
        // Exactly one of the two effects ends up active, chosen by the result's Win flag.
        bool win = MeManager.Instance.GameResult.Win;
        myWinEffect.SetActive(win);
        myLoseEffect.SetActive(!win);
    }

    private void OnDestroy()
    {
        if (GamePlayManager.Instance != null)
        {
            GamePlayManager.Instance.OnGameEnd -= Instance_OnGameEnd;
        }
        if (MeManager.Instance != null)
        {
            MeManager.Instance.OnGameResultUpdate.RemoveListener(HandleGameResultUpdate);
        }
    }
}
