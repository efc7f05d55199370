/*
 * On Start, checks whether this character's PlayerId matches the main player. If so, the character
 * registers with MapRoot as myMeCharacter and activates its touch trigger objects. myMoveAgent
 * finds the sibling MoveAgent on first access and caches it.
 */
using Common;

using UnityEngine;

public class MyMapCharacter : MyComponent<Common.MapCharacterComponent>
{
    public GameObject myTouchPhy;
    public GameObject myHomeTouchPhy;

    private MoveAgent _myMoveAgent;
    public MoveAgent myMoveAgent
    {
        get
        {
            if (_myMoveAgent == null)
            {
                _myMoveAgent = GetComponent<MoveAgent>();
            }

            return _myMoveAgent;
        }
    }

    private void Start()
    {
        if (MeManager.MainPlayer != null && Component.Character.PlayerId == MeManager.MainPlayer.Id)
        {
            MapRoot.Instance.NotifyMeCharacterInited(this);
            if (myTouchPhy != null)
            {
                myTouchPhy.SetActive(true);
            }

            if (myHomeTouchPhy != null)
            {
                myHomeTouchPhy.SetActive(true);
            }
        }
    }
}
