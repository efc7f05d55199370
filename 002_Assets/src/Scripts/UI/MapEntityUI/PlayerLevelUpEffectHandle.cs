/*
 * Shows the level-up dialog and effect for the main player. If the player's level is already ahead
 * of the last handled level at start, it waits for one character-updated event, unsubscribes, and
 * then shows them. Later level changes show them directly. HandledLevel records the level that was
 * last shown.
 */
using Common;
using UnityEngine;

public class PlayerLevelUpEffectHandle : PlayerUIBase
{
    public GameObject myEffectPrefab;

    protected override void Start()
    {
        base.Start();

        if (MeManager.MainPlayer.HandledLevel != MeManager.MainPlayer.Level)
        {
            MapRoot.Instance.OnMeCharacterUpdated += Instance_OnMeCharacterUpdated;
        }

        MeManager.MainPlayer.OnLevelUpdate += MainPlayer_OnLevelUpdate;
    }

    private void Instance_OnMeCharacterUpdated()
    {
        MapRoot.Instance.OnMeCharacterUpdated -= Instance_OnMeCharacterUpdated;
        MainPlayer_OnLevelUpdate(MeManager.MainPlayer.Level);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        MeManager.MainPlayer.OnLevelUpdate -= MainPlayer_OnLevelUpdate;
    }

    private void MainPlayer_OnLevelUpdate(int level)
    {
        // The dialog gets the last handled level, which is still the old value here, together with
        // the new level.
        WindowManager.Instance.Popup(WindowName.LEVEL_UP_CONFIRM_DIALOG, true).GetComponent<LevelUpConfirmDialog>().Init(MeManager.MainPlayer.HandledLevel, level);

        MyPlayableUtility.PlayPlayable(myEffectPrefab, MapRoot.Instance.myMeCharacter.gameObject);

        // This is set last, after the old value has already been passed to the dialog.
        MeManager.MainPlayer.HandledLevel = level;
    }

    private void Instance_OnMapInited()
    {
    }
}
