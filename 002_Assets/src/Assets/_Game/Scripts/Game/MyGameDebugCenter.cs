/*
 * Debug controller on the grid ground. It tracks which entity is controlled, following the local
 * character by default, and shows a marker under the pressed grid cell. Panel buttons then move
 * the controlled entity to that cell or make it the skill target. myCurPos is the cell shared
 * between the pointer handlers and the buttons. Start needs GameRoot.Instance to exist already.
 */
using Common;
using System;
using UnityEngine;

public class MyGameDebugCenter : MyComponent<GameDebugCenterComponent>
{
    public static MyGameDebugCenter Instance;
    public GameObject myMyGroundDownObj;
    public GameObject mySkillTargetObj;

    public FollowPosition myControlEntityObj;
    public event Action OnControlEntityUpdated;

    public event Action<Pos2d> OnClickGround;
    public event Action OnDownObjClosed;
    public event Action OnDownObjStart;

    private MyEntity _myControlEntity;
    /// <summary>
    /// Assigning the same entity is ignored. Otherwise the follow marker is hidden for null, or
    /// attached to the entity and scaled, and then OnControlEntityUpdated fires.
    /// </summary>
    public MyEntity myControlEntity
    {
        get { return _myControlEntity; }
        set
        {
            if(_myControlEntity == value) { return; }
            _myControlEntity = value;
            //更新界面相关的东西
            if(myControlEntityObj != null)
            {
                if(_myControlEntity == null) //设置为null 关闭
                {
                    myControlEntityObj.gameObject.SetActive(false);
                } else //打开并更新跟随
                {
                    myControlEntityObj.gameObject.SetActive(true);
                    myControlEntityObj.SetFollowTarget(_myControlEntity.gameObject);
                    //根据体型缩放对应的大小
                    float sizeSqrt = Mathf.Sqrt(_myControlEntity.GetComponent<MyGridTransform>().Info.BodyRanges.Count);
                    // Scale is the square root of the body cell count, so an entity covering 4
                    // cells gets a marker scaled by 2.
                    myControlEntityObj.transform.localScale = Vector3.one * sizeSqrt;
                }
            }
            if (OnControlEntityUpdated != null)
            {
                OnControlEntityUpdated();
            }
        }
    }

    private Pos2d _mySkillTarget = new Pos2d(0,0);
    /// <summary>
    /// A new value moves and shows the skill target marker; this uses myGridGround, which is
    /// assigned only in Start.
    /// </summary>
    public Pos2d mySkillTarget
    {
        get { return _mySkillTarget; }
        set
        {
            if(_mySkillTarget == value) { return; }
            _mySkillTarget = value;
            mySkillTargetObj.transform.position = myGridGround.GridToPos(_mySkillTarget);
            mySkillTargetObj.SetActive(true);
        }
    }

    private Pos2d myCurPos;
    private MyGridGround myGridGround;

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    private void Start()
    {
        myGridGround = GetComponent<MyGridGround>();
        // Catch up if the local character was set before this Start ran, then listen for later
        // changes.
        if(GameRoot.Instance.myMeCharacter != null)
        {
            Instance_OnMeCharacterUpdated();
        }
        GameRoot.Instance.OnMeCharacterUpdated += Instance_OnMeCharacterUpdated;

        MapTouchInput.Instance.OnDown += Instance_OnDown;//MapTouchInput其实就是unity.input.Mouse，但是用到了ngui的push等方法，统一操作
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Instance = null;
        if(GameRoot.Instance != null)
        {
            GameRoot.Instance.OnMeCharacterUpdated -= Instance_OnMeCharacterUpdated;
        }
        if(MapTouchInput.Instance != null)
        {
            MapTouchInput.Instance.OnDown -= Instance_OnDown;//MapTouchInput其实就是unity.input.Mouse，但是用到了ngui的push等方法，统一操作
        }
    }

    private void Instance_OnMeCharacterUpdated() //通过CharacterController得到MyEntity
    {
        myControlEntity = GameRoot.Instance.myMeCharacter.myEntity;
    }

    public void SetPosSkillTarget() //"指定Pos作为操作执行的目标",顶部面板上的指定操作执行的目标
    {
        mySkillTarget = myCurPos;
        CloseDownObj();
    }

    public void MoveToPos() //"移动到点击位置",顶部面板上的移动目标按钮
    {
        // Sends a debug move for the controlled entity to the last pressed cell; myControlEntity
        // must not be null here.
        OperPlayerDebugMove.DoOperation(myControlEntity.Id, myCurPos);
        CloseDownObj();
    }

    private void OnDown(Vector3 pos)
    {
        UpdateDownObjPos(pos);
        if(OnDownObjStart != null)
        {
            OnDownObjStart();
        }
    }

    private void UpdateDownObjPos(Vector3 pos)
    {
        Pos2d pos2d = myGridGround.PosToGrid(pos);
        Pos2d mapSize = myGridGround.Info.Size;
        // Cells outside 0..Size-1 on either axis are ignored, leaving myCurPos and the marker
        // unchanged; with Size (10,8), cell (10,3) is rejected.
        if(pos2d.X < 0 || pos2d.Y < 0 || pos2d.X >= mapSize.X || pos2d.Y >= mapSize.Y)
        {
            return;//点击out，无效
        }
        myCurPos = pos2d;
        myMyGroundDownObj.SetActive(true);
        myMyGroundDownObj.transform.position = myGridGround.GridToPos(pos2d);
    }

    private void OnUpOut()
    {
        CloseDownObj();
    }

    private void OnUp(Vector3 pos)
    {
        // Unlike UpdateDownObjPos, this does no bounds check, so OnClickGround may report a cell
        // outside the map.
        Pos2d pos2d = myGridGround.PosToGrid(pos);
        myCurPos = pos2d;
        if(OnClickGround != null)
        {
            OnClickGround(myCurPos);
        }
    }

    private void OnDragOut()
    {
        CloseDownObj();
    }

    private void OnDrag(Vector3 pos)
    {
        UpdateDownObjPos(pos);
    }

    public void CloseDownObj()
    {
        myMyGroundDownObj.SetActive(false);
        if(OnDownObjClosed != null)
        {
            OnDownObjClosed();
        }
    }

    /// <summary>
    /// Every new press reported by MapTouchInput hides the old marker and raises OnDownObjClosed.
    /// </summary>
    private void Instance_OnDown(Vector2 pos) //鼠标按下，关闭旧选中网格
    {
        CloseDownObj();
    }


}
