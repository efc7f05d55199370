/*
 * Runs the home furniture edit mode: it selects, drags, adds and removes furniture, and it
 * collects every change until the session ends. EnterEditorMode backs up positions and registers
 * scene furniture by ClassId. Touch callbacks and panel calls then change the three pending
 * dictionaries (add, remove, move) and EditorSceneHomeFurnitureDict. After each change, overlap
 * checks update the highlight colors and the panel's validity state. ExitEditorMode either sends
 * the pending changes as one operation or restores the backed-up positions, then clears all
 * session state, so EnterEditorMode must come before any other edit call.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using DG.Tweening;
using UnityEngine;

public class PlayerHomeEditor : MonoBehaviour
{
    public PlayerHomeEditorPanel myEditorPanel;

    public Transform myEditorCameraFocus;
    public GameObject myMovingBg;
    public AttachToObject3dUI myMovingGo;

    public Vector2 myBgSize;

    public Color NormalColor;
    public Color AllowColor;
    public Color BlockColor;
    public Color FurnitureAllowColor;
    public Color FurnitureBlockColor;

    /// <summary>
    /// Furniture under the context menu and highlight; null when nothing is selected.
    /// </summary>
    private MyHomeFurniture selectedFurniture;
    /// <summary>
    /// Furniture being dragged between entity down and up; it can only be the selected furniture.
    /// </summary>
    private MyHomeFurniture movingFurniture;

    private Dictionary<int, MyHomeFurniture> waitForAddFurnitures = new(); //按ClassId索引
    private Dictionary<int, MyHomeFurniture> waitForRemoveFurnitures = new(); //按ClassId索引
    private Dictionary<int, MyHomeFurniture> waitForMoveFurnitures = new(); //按ClassId索引

    /// <summary>
    /// Holds every piece of furniture present in the edited layout. Overlap checks, click
    /// priorities and the item list's set/unset state all read it.
    /// </summary>
    public Dictionary<int, MyHomeFurniture> EditorSceneHomeFurnitureDict =
        new Dictionary<int, MyHomeFurniture>(); //只选择设置过的家具 Key:ClassId

    /// <summary>
    /// A lower value wins when a click hits overlapping furniture. A clicked piece gets the next
    /// counter value, so repeated clicks on an overlapping stack cycle through it.
    /// </summary>
    private Dictionary<int, int> EditorSceneHomeFurnitureSelectPriorityDict = new(); //控制点选重叠时，家具选择的优先级，Key:ClassId

    //编辑操作相关
    private List<PlayerHomeFurnitureEditAddInfo> playerHomeFurnitureEditAddInfos = new(); //添加家具的操作缓存，在退出编辑模式后统一保存
    private List<PlayerHomeFurnitureEditRemoveInfo> playerHomeFurnitureEditRemoveInfos = new(); //删除家具的操作缓存，在退出编辑模式后统一保存
    private List<PlayerHomeFurnitureEditMoveInfo> playerHomeFurnitureEditMoveInfos = new(); //移动家具的操作缓存，在退出编辑模式后统一保存
    /// <summary>
    /// Keyed by entity Id, not ClassId, and filled from the home's furniture list on entering edit
    /// mode. UndoLayout looks up entries for every removed or moved piece.
    /// </summary>
    private Dictionary<int, Vector3> backupPostions = new(); //备份位置，用于撤销
    /// <summary>
    /// Subtracted from box sizes so that furniture touching edge to edge is not counted as
    /// overlapping.
    /// </summary>
    private Vector2 Epsilon = new Vector2(0.05f, 0.05f);
    /// <summary>
    /// World-space pointer position that is accumulated while dragging. It is not clamped, so the
    /// clamped difference can tell how far the pointer really moved inside the area.
    /// </summary>
    private Vector2 mousePos = Vector2.zero;
    /// <summary>
    /// World-space drag distance that has not yet filled a whole grid cell; carried over between
    /// drag events.
    /// </summary>
    private Vector2 offsetSum = Vector2.zero;
    /// <summary>
    /// Counter that gives out select priorities; it only grows during a session and resets to 0 on
    /// exit.
    /// </summary>
    private int priority = 0;
    protected CSLeaker __leaker;

    public void Awake()
    {
        __leaker = CSLeaker.Create(this);

        // The background is scaled by the grid size so that its SpriteRenderer size is counted in
        // grid cells, matching myBgSize.
        myMovingBg.transform.localScale = new Vector2(Const.EditorGridSize, Const.EditorGridSize);
        myMovingBg.GetComponent<SpriteRenderer>().size = myBgSize;
    }

    public void Start()
    {
        // Handlers are attached once and stay attached. Each handler returns early when edit mode
        // is off.
        if (MapTouchInput.Instance != null)
        {
            MapTouchInput.Instance.OnEntityDown += Instance_OnEntityDown;
            MapTouchInput.Instance.OnEntityUp += Instance_OnEntityUp;
            MapTouchInput.Instance.OnEntityUpOut += Instance_OnEntityUpOut;
            MapTouchInput.Instance.OnDrag += Instance_OnDrag;
            MapTouchInput.Instance.OnClick += Instance_OnClick;
        }
    }

    public void OnDestroy()
    {
        if (MapTouchInput.Instance != null)
        {
            MapTouchInput.Instance.OnEntityDown -= Instance_OnEntityDown;
            MapTouchInput.Instance.OnEntityUp -= Instance_OnEntityUp;
            MapTouchInput.Instance.OnEntityUpOut -= Instance_OnEntityUpOut;
            MapTouchInput.Instance.OnDrag -= Instance_OnDrag;
            MapTouchInput.Instance.OnClick -= Instance_OnClick;
        }
    }

    //以新的家具为选择，添加一个家具到家园中，位置放在defPosition处
    public void AddHomeFurniture(int entityClassId, Vector3 defPosition)
    {
        MyHomeFurniture furniture;
        // If furniture of this class was removed earlier in the session, its original entity still
        // exists. It is shown again and logged as a move rather than a fresh add.
        if (waitForRemoveFurnitures.TryGetValue(entityClassId, out furniture))
        {
            //之前移除场景已存在的家具
            furniture.gameObject.SetActive(true);
            waitForRemoveFurnitures.Remove(furniture.myEntity.Entity.ClassId);
            waitForMoveFurnitures[furniture.myEntity.Entity.ClassId] = furniture;
        }
        else
        {
            //没有移除的家具，需要重新添加
            GameObject go = ResourceManager.Instance.LoadEntity(entityClassId);
            furniture = go.GetComponent<MyHomeFurniture>();
            furniture.myEntity.Entity = EntityManager.Instance.InstantiateEntity(entityClassId);
            furniture.Component = furniture.myEntity.Entity.GetComponent<HomeFurnitureComponent>();
            // Brand-new furniture is only tracked as a pending add until save. Dictionary.Add
            // throws if this ClassId is already pending.
            waitForAddFurnitures.Add(entityClassId, furniture);
            go.transform.position = defPosition;
        }

        // Add throws when the ClassId is already in the layout. The item list disables its put
        // button in that case.
        EditorSceneHomeFurnitureDict.Add(entityClassId, furniture);
        EditorSceneHomeFurnitureSelectPriorityDict.Add(entityClassId, priority++);
        SelectFurniture(furniture);
        CheckPosValid();
    }


    //从家园中移除被选择的家具
    public void RemoveSelectedFurniture()
    {
        if (selectedFurniture == null)
        {
            return;
        }

        EditorSceneHomeFurnitureDict.Remove(selectedFurniture.myEntity.Entity.ClassId);
        EditorSceneHomeFurnitureSelectPriorityDict.Remove(selectedFurniture.myEntity.Entity.ClassId);
        myEditorPanel.SetContextMenuStatus(false);
        myEditorPanel.Refresh();

        MyHomeFurniture lastAddFurniture;
        // Furniture added in this session has nothing to delete on save, so its object is
        // destroyed and no record is kept.
        if (waitForAddFurnitures.TryGetValue(selectedFurniture.myEntity.Entity.ClassId, out lastAddFurniture)) //该家具没有保存任何修改
        {
            waitForAddFurnitures.Remove(selectedFurniture.myEntity.Entity.ClassId);
            Object.Destroy(lastAddFurniture.gameObject);
        }
        else
        {
            if (waitForMoveFurnitures.TryGetValue(selectedFurniture.myEntity.Entity.ClassId, out lastAddFurniture))
            {
                waitForMoveFurnitures.Remove(selectedFurniture.myEntity.Entity.ClassId);
            }

            // Existing furniture is only hidden and recorded for removal. Any pending move record
            // is dropped first, so the removal replaces it.
            waitForRemoveFurnitures.Add(selectedFurniture.myEntity.Entity.ClassId, selectedFurniture);
        }
        

        // Hidden before clearing the selection so that CancelSelectedFurniture resets the colors
        // of the object that was just removed. The final CheckPosValid skips it, because it has
        // already left EditorSceneHomeFurnitureDict.
        selectedFurniture.gameObject.SetActive(false);
        CancelSelectedFurniture();
        CheckPosValid();
    }

    //释放当前选择的家具
    public void CancelSelectedFurniture()
    {
        if (selectedFurniture == null)
        {
            return;
        }
        
        // Passing NormalColor stops the pulsing tween and restores plain sprite colors.
        SetSpriteColor(selectedFurniture, NormalColor, NormalColor);
        myEditorPanel.SetContextMenuStatus(false);
        myMovingGo.gameObject.SetActive(false);
        selectedFurniture = null;
    }

    //通过Class选择编辑模式家园中的一个家具
    public void SelectFurniture(int entityClassId)
    {
        MyHomeFurniture furniture;
        if (EditorSceneHomeFurnitureDict.TryGetValue(entityClassId, out furniture))
        {
            SelectFurniture(furniture);
        }
    }

    //选择编辑模式家园中的一个家具
    public void SelectFurniture(MyHomeFurniture furniture)
    {
        // The current selection is always released first. Passing null or ReplaceOnly furniture
        // therefore ends with nothing selected.
        CancelSelectedFurniture();

        if (furniture == null || furniture.Info.PlaceType == FurniturePlaceType.ReplaceOnly)
        {
            //中间区域的家具不可操作
            return;
        }
        
        selectedFurniture = furniture;
        // The highlight pulses in the allow colors or the block colors, depending on whether this
        // piece overlaps another of the same place type.
        bool isAllow = CheckPosValid(selectedFurniture);
        SetSpriteColor(selectedFurniture, isAllow ? FurnitureAllowColor : FurnitureBlockColor,
            isAllow ? AllowColor : BlockColor);
        myEditorPanel.SetContextMenuStatus(true);
        // Puts the context menu one grid cell below the furniture's bottom edge. Example with grid
        // size 1 and Size.y 2: offset y = -2*1/2 - 1 = -2.
        myEditorPanel.myContextMenu.myOffset = new Vector2(0,
            -furniture.Info.Size.y * Const.EditorGridSize / 2f - Const.EditorGridSize);
        myEditorPanel.myContextMenu.myAttachObject = furniture.gameObject;

        myMovingGo.gameObject.SetActive(true);
        myMovingGo.myAttachObject = selectedFurniture.gameObject;
        myMovingGo.transform.localScale = new Vector2(Const.EditorGridSize, Const.EditorGridSize);
        // The outline sprite is sized in grid cells because of the grid-size localScale set on the
        // line above.
        myMovingGo.GetComponent<SpriteRenderer>().size = selectedFurniture.Info.Size;
    }
    
    //启用编辑模式
    public void EnterEditorMode()
    {
        HomeUIRoot.Instance.InFurnitureEditMode = true;
        
        FreeCameraController.Instance.SetFocusPosition(myEditorCameraFocus.position);
        myMovingBg.gameObject.SetActive(true);

        foreach (HomeFurnitureComponent furniture in MapRoot.Instance.myContainer.myRootEntity
                     .GetComponent<MyHome>().Component.FurnitureList)
        {
            // Saves the starting position of each home furniture entity so that UndoLayout can put
            // it back.
            backupPostions.Add(furniture.Entity.Id, furniture.Transform.Position);
        }

        foreach (var kvp in MapRoot.Instance.myContainer.myEntityDict)
        {
            MyHomeFurniture homeFurniture = kvp.Value.GetComponent<MyHomeFurniture>();
            if (homeFurniture == null)
                continue;

            // Registers each scene entity that carries MyHomeFurniture. Priorities follow the
            // order of enumeration, and Add throws if two entities share a ClassId.
            EditorSceneHomeFurnitureDict.Add(kvp.Value.ClassId,homeFurniture);
            EditorSceneHomeFurnitureSelectPriorityDict.Add(kvp.Value.ClassId,priority++);
        }
    }

    //退出编辑模式
    public void ExitEditorMode(bool savePosition)
    {
        // Objects added in this session are destroyed in both cases. When saving, SaveLayout still
        // reads their positions and ClassIds from the references kept in waitForAddFurnitures.
        foreach (KeyValuePair<int, MyHomeFurniture> kvp in waitForAddFurnitures)
        {
            Object.Destroy(kvp.Value.gameObject);
        }

        if (savePosition)
        {
            SaveLayout();
        }
        else
        {
            UndoLayout();
        }
        
        // Every piece of session state is cleared after the save or undo, because both of those
        // read the pending dictionaries and the backups.
        waitForAddFurnitures.Clear();
        waitForRemoveFurnitures.Clear();
        waitForMoveFurnitures.Clear();
        
        playerHomeFurnitureEditAddInfos.Clear();
        playerHomeFurnitureEditRemoveInfos.Clear();
        playerHomeFurnitureEditMoveInfos.Clear();
        backupPostions.Clear();

        EditorSceneHomeFurnitureDict.Clear();
        EditorSceneHomeFurnitureSelectPriorityDict.Clear();
        priority = 0;

        CancelSelectedFurniture();
        HomeUIRoot.Instance.InFurnitureEditMode = false;
        myMovingBg.SetActive(false);
    }

    //保存当前家园的家具布局状态
    private void SaveLayout()
    {
        // Builds one add record per new piece, one remove record per hidden piece and one move
        // record per relocated existing piece. The three lists are then handed over in a single
        // operation for this map container.
        foreach (KeyValuePair<int, MyHomeFurniture> kvp in waitForAddFurnitures)
        {
            playerHomeFurnitureEditAddInfos.Add(new PlayerHomeFurnitureEditAddInfo()
            {
                ClassId = kvp.Value.myEntity.Entity.ClassId,
                Pos = kvp.Value.transform.position
            });
        }

        foreach (KeyValuePair<int, MyHomeFurniture> kvp in waitForRemoveFurnitures)
        {
            playerHomeFurnitureEditRemoveInfos.Add(new PlayerHomeFurnitureEditRemoveInfo()
            {
                EntityId = kvp.Value.myEntity.Id
            });
        }  
        
        foreach (KeyValuePair<int, MyHomeFurniture> kvp in waitForMoveFurnitures)
        {
            playerHomeFurnitureEditMoveInfos.Add(new PlayerHomeFurnitureEditMoveInfo()
            {
                EntityId = kvp.Value.myEntity.Id,
                Pos = kvp.Value.transform.position
            });
        }
        
        OperPlayerHomeFurnitureEdit.DoOperation(MapRoot.Instance.myContainer.Id, playerHomeFurnitureEditAddInfos, playerHomeFurnitureEditRemoveInfos,playerHomeFurnitureEditMoveInfos,() =>
        {
        });
    }
    
    //还原家园的家具布局状态
    private void UndoLayout()
    {
        // Removed furniture is reactivated at its backed-up position, and its component position
        // is reset as well, so the view and the entity data agree.
        foreach (KeyValuePair<int, MyHomeFurniture> kvp in waitForRemoveFurnitures)
        {
            kvp.Value.Component.Transform.Position = backupPostions[kvp.Value.myEntity.Id];
            kvp.Value.gameObject.transform.position = backupPostions[kvp.Value.myEntity.Id];
            kvp.Value.gameObject.SetActive(true);
        }
        foreach (KeyValuePair<int, MyHomeFurniture> kvp in waitForMoveFurnitures)
        {
            kvp.Value.Component.Transform.Position = backupPostions[kvp.Value.myEntity.Id];
            kvp.Value.gameObject.transform.position = backupPostions[kvp.Value.myEntity.Id];
        }
    }

    //设置家具包含的所有Sprite的颜色
    private void SetSpriteColor(MyHomeFurniture furniture, Color furnitureColor, Color bgColor)
    {
        if (furniture == null)
            return;

        foreach (var sr in furniture.GetComponentsInChildren<SpriteRenderer>())
        {
            // DOKill stops any earlier pulse so that tweens do not stack on the same renderer.
            sr.DOKill();
            if (furnitureColor != NormalColor)
            {
                // Loops forever, yoyoing between NormalColor and the target color over 0.8 s each
                // way, until the next call kills it.
                sr.DOColor(furnitureColor, 0.8f).From(NormalColor).SetLoops(-1, LoopType.Yoyo)
                    .SetEase(Ease.InOutQuad);
            }
            else
            {
                sr.color = NormalColor;
            }
        }

        // The outline sprite takes the plain bg color and does not pulse.
        myMovingGo.GetComponent<SpriteRenderer>().color = bgColor;
    }

    //检查一个box标识区域是否在家园区域内
    private bool CheckBoundsValid(Vector2 pos, Vector2 extents)
    {
        // Tests the four corners of a box against the background rectangle. The center is in world
        // units; extents and myBgSize are in grid cells and are scaled by the grid size. Example
        // with grid 1 and myBgSize (10,6): the box spans ±5 by ±3 around the background.
        Vector2 myBgPos = myMovingBg.transform.position;
        Bounds bounds = new Bounds(myBgPos, myBgSize * Const.EditorGridSize);
        return bounds.Contains(new Vector2(pos.x + extents.x * Const.EditorGridSize,
                   pos.y + extents.y * Const.EditorGridSize)) &&
               bounds.Contains(new Vector2(pos.x + extents.x * Const.EditorGridSize,
                   pos.y - extents.y * Const.EditorGridSize)) &&
               bounds.Contains(new Vector2(pos.x - extents.x * Const.EditorGridSize,
                   pos.y + extents.y * Const.EditorGridSize)) &&
               bounds.Contains(new Vector2(pos.x - extents.x * Const.EditorGridSize,
                   pos.y - extents.y * Const.EditorGridSize));
    }

    //计算通过offset修正后的偏移量
    private Vector2 CalcFixedOffset(Vector2 origin, Vector2 movingFurniturePostion, Vector2 extents)
    {
        // For each axis it steps one grid cell at a time toward the requested offset and keeps the
        // last step whose box stays in bounds. Example with grid 1 and origin (3,0): x grows to 3
        // unless a step leaves the area, where it stops at the last valid value. The negative x
        // loop and both y loops do not run.
        Vector2 result = Vector2.zero;
        Vector2 temp = result;

        //X向正方向寻找可用的偏移量
        while (result.x + Const.EditorGridSize <= origin.x)
        {
            temp.x += Const.EditorGridSize;
            if (!CheckBoundsValid(movingFurniturePostion + temp, extents))
                break;
            result = temp;
        }

        // Each direction starts from the result reached so far, so the y search is done at the
        // already shifted x.
        temp = result;
        //X向负方向寻找可用的偏移量
        while (result.x - Const.EditorGridSize >= origin.x)
        {
            temp.x -= Const.EditorGridSize;
            if (!CheckBoundsValid(movingFurniturePostion + temp, extents))
                break;
            result = temp;
        }

        temp = result;
        //Y向正方向寻找可用的偏移量
        while (result.y + Const.EditorGridSize <= origin.y)
        {
            temp.y += Const.EditorGridSize;
            if (!CheckBoundsValid(movingFurniturePostion + temp, extents))
                break;
            result = temp;
        }

        temp = result;
        //Y向负方向寻找可用的偏移量
        while (result.y - Const.EditorGridSize >= origin.y)
        {
            temp.y -= Const.EditorGridSize;
            if (!CheckBoundsValid(movingFurniturePostion + temp, extents))
                break;
            result = temp;
        }

        return result;
    }

    //检查所有家具摆放位置是否合理
    private void CheckPosValid()
    {
        // Stops at the first piece that overlaps another. The panel only gets one overall yes or
        // no.
        bool isValid = true;
        foreach (KeyValuePair<int, MyHomeFurniture> kvp in EditorSceneHomeFurnitureDict)
        {
            if (!CheckPosValid(kvp.Value))
            {
                isValid = false;
                break;
            }
        }
        myEditorPanel.OnCheckPos(isValid);
    }

    //检查一个家具摆放位置是否合理
    private bool CheckPosValid(MyHomeFurniture furniture)
    {
        // The piece being checked is read from its Unity transform, while the other pieces are
        // read from myTransform.Position.
        Vector2 pos = furniture.transform.position.ToXYVector2();
        //防止相交时判定结果不正确，手动缩减一下box
        var bounds = new Bounds(pos, furniture.Info.Size * Const.EditorGridSize - Epsilon);
        foreach (KeyValuePair<int, MyHomeFurniture> kvp in EditorSceneHomeFurnitureDict)
        {
            if (kvp.Value == furniture)
                continue;
            // Only furniture of the same place type can block this piece; different types may
            // overlap.
            if (kvp.Value.Info.PlaceType != furniture.Info.PlaceType)
                continue;
            Vector2 targetPos = kvp.Value.myTransform.Position.ToXYVector2();

            //防止相交时判定结果不正确，手动缩减一下box
            var targetBounds = new Bounds(targetPos, kvp.Value.Info.Size * Const.EditorGridSize - Epsilon);
            if (bounds.Intersects(targetBounds))
            {
                return false;
            }
        }

        return true;
    }

    //Map接收到Drag事件的回调，移动家具
    private void Instance_OnDrag(Vector2 offset)
    {
        if (movingFurniture == null)
            return;
        //转换为世界坐标下的offset
        offset = Camera.main.ScreenToWorldPoint(offset) - Camera.main.ScreenToWorldPoint(Vector2.zero);
        //原坐标
        Vector2 oldMousePos = ((Vector3)mousePos).Clamp(myMovingBg.transform.position.ToXYVector2() - myBgSize * Const.EditorGridSize / 2,
                                myMovingBg.transform.position.ToXYVector2() + myBgSize * Const.EditorGridSize / 2);
        mousePos += offset;
        //坐标修正
        offset = (Vector2)((Vector3)mousePos).Clamp(myMovingBg.transform.position.ToXYVector2() - myBgSize * Const.EditorGridSize / 2,
                     myMovingBg.transform.position.ToXYVector2() + myBgSize * Const.EditorGridSize / 2) - oldMousePos;

        if (movingFurniture.Info.PlaceType == FurniturePlaceType.Ground ||
            movingFurniture.Info.PlaceType == FurniturePlaceType.NearGround) //仅允许在轴向对齐的方向上移动
        {
            // Ground and NearGround pieces can only slide horizontally.
            offset.y = 0;
        }

        offsetSum += offset;
        //安装最小移动单位对齐长度
        offset = new Vector2(((int)(offsetSum.x / Const.EditorGridSize)) * Const.EditorGridSize,
            (int)(offsetSum.y / Const.EditorGridSize) * Const.EditorGridSize);
        offsetSum -= offset;

        Vector2 pos = movingFurniture.transform.position.ToXYVector2();
        Vector2 fixedOffset = CalcFixedOffset(offset, pos,
            movingFurniture.Info.Size / 2);

        // Nothing happens until at least one full, in-bounds grid step is available.
        if (fixedOffset.x != 0 || fixedOffset.y != 0) //有可用的偏移量
        {
            if (!CheckBoundsValid(pos + fixedOffset, movingFurniture.Info.Size / 2))
                return;

            movingFurniture.transform.Translate(fixedOffset);
            if (movingFurniture.Component != null)
            {
                // Keeps the entity data in step with the moved object.
                movingFurniture.Component.Transform.Position = movingFurniture.transform.position;
            }

            bool isValid = CheckPosValid(movingFurniture);
            SetSpriteColor(movingFurniture,
                isValid
                    ? FurnitureAllowColor
                    : FurnitureBlockColor,
                isValid
                    ? AllowColor
                    : BlockColor);
            CheckPosValid();

            //记录家具移动操作
            if (!waitForAddFurnitures.ContainsKey(movingFurniture.myEntity.Entity.ClassId))
                waitForMoveFurnitures[movingFurniture.myEntity.Entity.ClassId] = movingFurniture;
        }
    }

    //Map接收到EntityDown事件的回调，选择一个家具开始移动
    private void Instance_OnEntityDown(GameObject go, Vector3 pos)
    {
        if (!HomeUIRoot.Instance.InFurnitureEditMode)
            return;

        // Starts a new drag: the pointer origin is reset and any leftover grid remainder is
        // dropped.
        mousePos = pos;
        offsetSum = Vector2.zero;

        //默认拖拽选中的家具
        if (selectedFurniture != null)
        {
            Bounds box = new Bounds(selectedFurniture.transform.position.ToXYVector2(), selectedFurniture.Info.Size * Const.EditorGridSize);
            if (box.Contains(pos.ToXYVector2()))
            {
                movingFurniture = selectedFurniture;
            }
        }
        else
        {
            movingFurniture = go.GetComponent<MyHomeFurniture>();
        }

        if(movingFurniture != selectedFurniture)
        {
            movingFurniture = null;
        }
        
        if (movingFurniture == null || movingFurniture.Info.PlaceType == FurniturePlaceType.ReplaceOnly)
        {
            return;
        }

        myMovingGo.gameObject.SetActive(true);
        myMovingGo.myAttachObject = movingFurniture.gameObject;
        myMovingGo.transform.localScale = new Vector2(Const.EditorGridSize, Const.EditorGridSize);
        myMovingGo.GetComponent<SpriteRenderer>().size = movingFurniture.Info.Size;

        // The free camera is turned off so that the drag moves the furniture instead of the view.
        // Instance_OnEntityUpOut turns it back on.
        FreeCameraController.Instance.myEnable = false;
    }

    //Map接收到entityUp事件的回调，释放被拖拽家具
    private void Instance_OnEntityUp(GameObject go, Vector3 upPos)
    {
        Instance_OnEntityUpOut(go);
    }

    //Map接收到entityUpOut事件的回调，释放被拖拽家具
    private void Instance_OnEntityUpOut(GameObject go)
    {
        if (!HomeUIRoot.Instance.InFurnitureEditMode)
            return;

        // Only a press that started a drag turns the camera back on.
        if (movingFurniture == null)
            return;

        FreeCameraController.Instance.myEnable = true;      
        movingFurniture = null;
    }

    //Map接收到click事件的回调，在编辑模式下选择家具
    private void Instance_OnClick(Vector3 mousePos)
    {
        if (!HomeUIRoot.Instance.InFurnitureEditMode)
            return;

        // Every hit on the click layer counts, so overlapping furniture is resolved by the
        // priority map and not by hit distance.
        var hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(mousePos), 1000f,
            (1 << LayerMask.NameToLayer(Const.WORLD_STAGE_CLICK_MASK)));
        (MyHomeFurniture furniture, int priority) minFurnitureInfo = (null, 999999999);

        foreach (var hit in hits)
        {
            MyHomeFurniture hitFurniture = hit.collider.gameObject.GetComponentInParent<MyHomeFurniture>();
            if(hitFurniture == null)continue;
            if (EditorSceneHomeFurnitureSelectPriorityDict[hitFurniture.myEntity.Entity.ClassId] < minFurnitureInfo.priority)
            {
                minFurnitureInfo = (hitFurniture, EditorSceneHomeFurnitureSelectPriorityDict[hitFurniture.myEntity.Entity.ClassId]);
            }
        }

        if(minFurnitureInfo.furniture != null)
        {
            // The winner moves to the back of the priority order, so the next click on the same
            // stack picks the piece below it. Example: A=0, B=1; a click picks A, A becomes 2, and
            // the next click picks B.
            EditorSceneHomeFurnitureSelectPriorityDict[minFurnitureInfo.furniture.myEntity.Entity.ClassId] = priority++;
        }
        
        // A click that hits no furniture passes null, which clears the selection.
        SelectFurniture(minFurnitureInfo.furniture);
    }
}
