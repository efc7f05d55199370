/*
 * One icon in the turn-order display. Init looks up the entity for its round data in the current
 * game's container, loads the character's sprite and sets the faction marker. UpdateFaction keeps
 * exactly one of three markers active: me for the locally controlled character, friend when the
 * character's battle faction equals the player's game faction, and enemy otherwise.
 */
using Common;
using UnityEngine;
using UnityEngine.UI;

public class GameRoundCharacterIcon : MonoBehaviour
{
    public RoundRuntimeData myData { get; set; }
    public Image Icon;

    public GameObject myFriendObj;
    public GameObject myEnemyObj;
    public GameObject myMeObj;

    private GameCharacterComponent myCharacter;
    public void Init(RoundRuntimeData data)
    {
        myData = data;
        myCharacter = MeManager.MainGame.Container.GetEntity(data.EntityId).GetComponent<GameCharacterComponent>();
        Icon.sprite = ResourceManager.Instance.LoadSpriteStandalone(GameUtils.GetCharacterIcon(myCharacter));
        UpdateFaction();
    }

    public void UpdateFaction()
    {
        // With no controlled character, meCharacter is null, so the check falls through to the
        // faction comparison.
        GameCharacterComponent meCharacter = GameRoot.Instance.myMeCharacter == null ? null : GameRoot.Instance.myMeCharacter.Component;
        if (myCharacter == meCharacter)
        {
            myMeObj.SetActive(true);
            myFriendObj.SetActive(false);
            myEnemyObj.SetActive(false);
        }
        else
        {
            if (myCharacter.Battle.Faction == MeManager.Instance.GameFaction)
            {
                myMeObj.SetActive(false);
                myFriendObj.SetActive(true);
                myEnemyObj.SetActive(false);
            }
            else
            {
                myMeObj.SetActive(false);
                myFriendObj.SetActive(false);
                myEnemyObj.SetActive(true);
            }
        }
    }
}
