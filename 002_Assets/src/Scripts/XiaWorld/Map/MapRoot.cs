/*
 * Holds the scene's map. On Start it initializes myContainer from the current map's container and
 * raises OnMapInited; both steps are skipped when there is no current map. Instance points at this
 * MapRoot from Awake until OnDestroy. myMeCharacter raises OnMeCharacterUpdated on every
 * assignment.
 */
using UnityEngine;
using System;

public class MapRoot : MonoBehaviour
{
    public static MapRoot Instance;

    public MyContainer myContainer;

    public event Action OnMapInited;
    public event Action OnMeCharacterUpdated;

    private MyMapCharacter _myMeCharacter;
    public MyMapCharacter myMeCharacter
    {
        get
        {
            return _myMeCharacter;
        }
        set
        {
            _myMeCharacter = value;
            OnMeCharacterUpdated?.Invoke();
        }
    }

    private MyMap _myMap;
    public MyMap myMap
    {
        get
        {
            if (_myMap != null)
            {
                return _myMap;
            }

            // Before the container's Init has run there is no root entity. Null is returned and
            // nothing is cached, so a later call can retry.
            if (myContainer == null || myContainer.myRootEntity == null)
            {
                return null;
            }

            _myMap = myContainer.myRootEntity.GetComponent<MyMap>();
            return _myMap;
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public void NotifyMeCharacterInited(MyMapCharacter character)
    {
        myMeCharacter = character;
    }

    private void Start()
    {
        if (MeManager.Instance.CurrentMap == null)
        {
            return;
        }

        myContainer.Init(MeManager.Instance.CurrentMap.Container);
        OnMapInited?.Invoke();
    }
}
