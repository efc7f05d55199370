/*
 * Scene singleton that chooses which container runs. At Start it looks up the main game's class id
 * in myClassIds, then activates and initialises the container at the same index in myContainers,
 * and raises OnGameInited. Other scripts reach the active MyGame and the local character through
 * Instance.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

//该文件是逻辑层的入口，连接逻辑和显示的，负责MyGameCharacter/MyGame的发送和连接
public class GameRoot : MonoBehaviour
{
    public static GameRoot Instance;
    public bool MyGameInited = false;

    // ECS
    public List<int> myClassIds;
    public List<MyContainer> myContainers;

    #region MeCharacter
    private MyGameCharacter _myMeCharacter;
    /// <summary>
    /// Setting this always raises OnMeCharacterUpdated, even when the same character is assigned
    /// again.
    /// </summary>
    public MyGameCharacter myMeCharacter
    {
        get { return _myMeCharacter; }
        set
        {
            _myMeCharacter = value;
            if(OnMeCharacterUpdated != null)
            {
                OnMeCharacterUpdated();
            }
        }
    }
    public event Action OnMeCharacterUpdated;
    #endregion

    #region Game
    public MyContainer myContainer { get; set; }

    private MyGame _myGame;
    /// <summary>
    /// Resolved lazily from the container's root entity and cached once found; stays null until
    /// Start has chosen a container.
    /// </summary>
    public MyGame myGame
    {
        get
        {
            if(_myGame != null)
            {
                return _myGame;
            }
            if(myContainer == null)
            {
                return null;
            }
            _myGame = myContainer.myRootEntity.GetComponent<MyGame>();
            return _myGame;
        }
    }
    #endregion

    public event Action OnGameInited;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        if(MeManager.MainGame == null) //测试场景，使用ECS测试，不需要初始化游戏逻辑
        {
            return;
        }
        // myClassIds and myContainers are parallel lists, so entry i of one must match entry i of
        // the other; an unknown id logs an error and leaves MyGameInited false.
        int index = myClassIds.IndexOf(MeManager.MainGame.Container.ClassId);
        if(index < 0)
        {
            LogUtils.Error($"Game {MeManager.MainGame.Container.ClassId} " +
                $"not supported in scene {MySceneManager.Instance.CurrentScene}");
            return;
        }
        //进入对应的Container
        myContainer = myContainers[index];
        myContainer.gameObject.SetActive(true);
        myContainer.Init(MeManager.MainGame.Container);
        MyGameInited = true;
        if (OnGameInited != null)
        {
            OnGameInited();
        }
    }

    private void OnDestroy()
    {
        Instance = null;
    }
}
