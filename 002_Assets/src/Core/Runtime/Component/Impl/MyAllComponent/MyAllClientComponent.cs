/*
 * Client-side view components for entities. MyEquipAgent rebuilds visible equipment each time
 * UpdateViewParts runs. It maps every equipped item onto its view parts and keeps the parts whose
 * item is unchanged. It takes off the rest, attaches new parts from freshly loaded prefabs, then
 * merges the meshes of all combinable parts into one skinned renderer. MyGridTransform turns a
 * grid cell and direction into a pose, writing through myTransform when it is set and through the
 * plain Transform otherwise. MySizeCfg derives a grid size and UI attach points from body
 * settings, and MySkillAgent relays skill apply and end notifications to subscribers.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyEquipAgent : MyComponent<EquipAgentComponent>
{
    public AttachAgent myAttachAgent;
    public SkinnedMeshRenderer myRenderer;


    /// <summary>
    /// One record per worn view part: the item, its equip info, the slot it came from and the parts
    /// Attach produced for it. An item that covers several view parts gets a separate record for
    /// each.
    /// </summary>
    public class EquipViewInfo
    {
        public ItemData myItem;
        public EquipInfo myInfo;
        public EquipPos myPos;
        public List<EquipPart> myEquipParts;
    }

    /// <summary>
    /// Current worn state keyed by view part. UpdateViewParts rewrites it, and Combine and
    /// OnDestroy walk every part listed in it.
    /// </summary>
    private Dictionary<PlayerViewPart, EquipViewInfo> myInfoDict = new Dictionary<PlayerViewPart, EquipViewInfo>();


    /// <summary>
    /// Returns null when nothing is worn on that view part.
    /// </summary>
    public EquipViewInfo GetViewInfo(PlayerViewPart viewPart)
    {
        myInfoDict.TryGetValue(viewPart, out var val);
        return val;
    }

    void Start()
    {
    }

    void Component_OnEquipUpdated()
    {
        UpdateViewParts();
    }

    /// <summary>
    /// Destroys the objects of every part still listed, then unhooks the equip-update handler from
    /// the component.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        foreach (var pair in myInfoDict)
        {
            foreach (var equipPart in pair.Value.myEquipParts)
            {
                if (equipPart.gameObject != null)
                {
                    GameObject.Destroy(equipPart.gameObject);
                }
            }
        }

        Component.OnEquipUpdated -= Component_OnEquipUpdated;
    }

    /// <summary>
    /// Works in three passes: collect the wanted view parts per slot, take off whatever is not
    /// kept, then attach the new ones. Combine runs last so the merged mesh matches myInfoDict.
    /// </summary>
    public void UpdateViewParts()
    {
        HashSet<PlayerViewPart> viewParts = new HashSet<PlayerViewPart>();
        Dictionary<PlayerViewPart, EquipViewInfo> equipPartsToWear = new Dictionary<PlayerViewPart, EquipViewInfo>();
        HashSet<PlayerViewPart> updatedWear = new HashSet<PlayerViewPart>();
        // Slots are walked in enum order, and the first slot to claim a view part wins it. For
        // example, if two slots both list the same part, the later slot is skipped for that part.
        foreach (EquipPos equipPos in Enum.GetValues(typeof(EquipPos)))
        {
            var item = Component.GetEquipItem(equipPos);
            if (item == null)
            {
                continue;
            }

            var equipInfo = EquipManager.Instance.GetInfo(item.Id);
            if (equipInfo.ViewParts.Count == 0)
            {
                continue;
            }

            foreach (var viewPart in equipInfo.ViewParts)
            {
                if (viewParts.Contains(viewPart))
                {
                    continue;
                }

                viewParts.Add(viewPart);

                var viewInfo = GetViewInfo(viewPart);
                // An unchanged item is recognised by ItemIndex, so its record and attached parts
                // stay untouched.
                if (viewInfo != null && viewInfo.myItem.ItemIndex == item.ItemIndex)
                {
                    //这里不能移除，不然后面没法删除无用的part

                    //部件与装备一样，不需要刷新
                    updatedWear.Add(viewPart);
                    continue;
                }

                var value = new EquipViewInfo();
                value.myItem = item;
                value.myInfo = equipInfo;
                value.myPos = equipPos;
                equipPartsToWear.Add(viewPart, value);
            }
        }

        // Iterates a copy of the keys because entries are removed inside the loop. Every part not
        // marked as kept is taken off and dropped, including parts whose slot is now empty.
        foreach (var viewPart in new List<PlayerViewPart>(myInfoDict.Keys))
        {
            if (!updatedWear.Contains(viewPart))
            {
                foreach (var equipPart in myInfoDict[viewPart].myEquipParts)
                {
                    equipPart.Takeoff();
                }
                myInfoDict.Remove(viewPart);
            }
        }

        // One prefab instance per item, shared by all view parts of that item. If the prefab fails
        // to load, the error is logged and that view part is left out of myInfoDict.
        var newEquips = new Dictionary<int, Equip>();
        foreach (var pair in equipPartsToWear)
        {
            int itemIndex = pair.Value.myItem.ItemIndex;
            if (!newEquips.TryGetValue(itemIndex, out var equip))
            {
                var root = ResourceManager.Instance.LoadPrefab(ResourceManager.Instance.ToEquipPath(pair.Value.myInfo.ClassId));
                if (root == null)
                {
                    LogUtils.Error($"equip prefab not equip:{pair.Value.myInfo.ClassId}");
                    continue;
                }

                equip = GameObject.Instantiate(root).GetComponent<Equip>();
                newEquips.Add(itemIndex, equip);
            }
            // The record is stored only after Attach has returned the parts placed for this view
            // part.
            pair.Value.myEquipParts = equip.Attach(this, pair.Key);
            myInfoDict.Add(pair.Key, pair.Value);
        }

        // The instantiated Equip objects are destroyed once every view part has been attached from
        // them.
        foreach (var pair in newEquips)
        {
            GameObject.Destroy(pair.Value.gameObject);
        }

        Combine();
    }

    /// <summary>
    /// Builds one mesh from every EquipPartCombine part in myInfoDict; other part types are
    /// skipped.
    /// </summary>
    void Combine()
    {
        List<CombineInstance> combineList = new List<CombineInstance>();
        List<Material> materials = new List<Material>();
        List<Transform> bones = new List<Transform>();
        foreach (var pair in myInfoDict)
        {
            foreach (var equipPart in pair.Value.myEquipParts)
            {
                EquipPartCombine part = equipPart as EquipPartCombine;
                if (part == null)
                {
                    continue;
                }
                // Materials are appended in the same order as the submesh entries below, so
                // submesh i of the merged mesh is drawn with material i.
                materials.AddRange(part.myRenderer.sharedMaterials);

                for (int i = 0; i < part.myRenderer.sharedMesh.subMeshCount; i++)
                {
                    CombineInstance ci = new CombineInstance();
                    ci.mesh = part.myRenderer.sharedMesh;
                    ci.subMeshIndex = i;
                    combineList.Add(ci);
                }
            }
        }

        if (combineList.Count > 0)
        {
            myRenderer.sharedMesh = new Mesh();
            // mergeSubMeshes false keeps each entry as its own submesh. useMatrices false ignores
            // the parts' transforms, so source vertices are used as they are.
            myRenderer.sharedMesh.CombineMeshes(combineList.ToArray(), false, false);
            myRenderer.materials = materials.ToArray();
        }
        else
        {
            // With no combinable parts the renderer is emptied.
            myRenderer.sharedMesh = null;
            myRenderer.materials = new Material[0];
        }
    }

    /// <summary>
    /// Set by TakeoffWeapon and never cleared, so WearWeapon can equip the same item again on later
    /// calls.
    /// </summary>
    ItemData PreWeapon;
    public void TakeoffWeapon()
    {
        ItemData item;
        if (!Component.Equips.TryGetValue(EquipPos.Weapon, out item))
        {
            return;
        }
        PreWeapon = item;
        Component.TakeOff(EquipPos.Weapon);
    }

    public void WearWeapon()
    {
        if (PreWeapon == null)
        {
            return;
        }
        Component.Equip(EquipPos.Weapon, PreWeapon);
    }

}

public class MyGridMover : MyComponent<GridMoverComponent, GridMoverComponentInfo>
{
}

public class MyGridTransform : MyComponent<GridTransformComponent, GridTransformComponentInfo>
{
    public const float DefTurnTime = 0.15f;

    public event Action<MyGridTransform> OnPosUpdated;
    public event Action<MyGridTransform> OnRotUpdated;
    public event Action<MyGridTransform> OnScaleUpdated;

    private MyGridGround _myGround;
    /// <summary>
    /// Looked up from the root entity on first use and cached; while the lookup returns null it is
    /// retried on each access.
    /// </summary>
    public MyGridGround myGround
    {
        get
        {
            if (_myGround == null)
            {
                _myGround = myContainer.myRootEntity.GetComponent<MyGridGround>();
            }
            return _myGround;
        }
    }

    public Pos2d Grid
    {
        get
        {
            return Component.Pos;
        }
    }

    public Direction Direction
    {
        get
        {
            return Component.Direction;
        }
    }

    /// <summary>
    /// The getter reads the plain Transform. The setter writes through myTransform when it is set,
    /// then raises OnScaleUpdated.
    /// </summary>
    public Vector3 Scale
    {
        get
        {
            return transform.localScale;
        }

        set
        {
            if (myTransform != null)
            {
                myTransform.Scale = value;
            }
            else
            {
                transform.localScale = value;
            }
            OnScaleUpdated?.Invoke(this);
        }
    }

    /// <summary>
    /// Places the entity from the component's current cell and direction.
    /// </summary>
    protected override void InitImpl(bool newEntity)
    {
        SetPositionByGrid(Grid);
        SetRotationByDirection(Direction);
    }

    /// <summary>
    /// Adds the entity's centre offset to the cell's ground point. Info.RealCenter is rotated by
    /// the current Direction, not by any passed value, scaled by Const.GameGridSize, and its x and
    /// y go to world x and z.
    /// </summary>
    public Vector3 GridToPosition(Pos2d grid)
    {
        Vector2 offset = MyMath.Rotate(Info.RealCenter, Direction);
        offset *= Const.GameGridSize;
        float x = offset.x;
        float z = offset.y;
        return myGround.GridToPos(grid) + new Vector3(x, 0, z);
    }

    public void SetPositionByGrid(Pos2d grid)
    {
        if (myTransform != null)
        {
            myTransform.Position = GridToPosition(grid);
            return;
        }
        transform.localPosition = GridToPosition(grid);
    }

    public void SetRotationByDirection(Direction dir)
    {
        if (myTransform != null)
        {
            myTransform.Rotation = myGround.DirToRotation(dir);
            return;
        }
        transform.localRotation = myGround.DirToRotation(dir);
    }
}

public class MyItemAgent : MyComponent<ItemAgentComponent>
{
}

public class MyLevel : MyComponent<LevelComponent>
{
}

public class MyMonster : MyComponent<MonsterComponent, MonsterComponentInfo>
{
}

public class MyPassiveSkillAgent : MyComponent<PassiveSkillAgentComponent, PassiveSkillAgentComponentInfo>
{
}

public class MyProp : MyComponent<PropComponent, PropComponentInfo>
{
}

public class MyRound : MyComponent<RoundComponent>
{
}

public class MySizeCfg : MonoBehaviour
{
    /// <summary>
    /// In auto mode the size is the rounded square root of the body cell count, so 9 cells give 3
    /// and 6 cells give 2. The manual value is used when auto is off or no grid info exists.
    /// </summary>
    public int GetGridSize()
    {
        if (!myAutoGridSize)
        {
            return myManualGridSize;
        }

        var gridTransform = GetComponent<MyGridTransform>();
        if( gridTransform == null || gridTransform.Info == null)
        {
            return myManualGridSize;
        }
        return Mathf.RoundToInt(Mathf.Sqrt(gridTransform.Info.BodyRanges.Count));
    }

    /// <summary>
    /// A zero horizontal anchor gives a point straight above the pivot at myHeight * anchor.y.
    /// </summary>
    public Vector3 GetUIAttachPos(Vector2 anchor)
    {
        //左右的方向则靠近侧面
        if (Mathf.Abs(anchor.x) < 0.0001f)
        {
            return transform.position + Vector3.up * myHeight * anchor.y;
        }

        // Otherwise the point is pushed sideways along the main camera's yaw by myRadius *
        // anchor.x * 2. For example, with radius 0.5 and anchor.x 0.5 the offset is 0.5 units.
        var cameraAngleY = Camera.main.transform.rotation.eulerAngles.y * Mathf.Deg2Rad;
        var dist = myRadius * anchor.x * 2;

        return transform.position + new Vector3(Mathf.Cos(cameraAngleY) * dist, myHeight * anchor.y, Mathf.Sin(cameraAngleY) * dist);
    }

    [Tooltip("体型半径")]
    public float myRadius = 0.5f;

    [Tooltip("体型高度")]
    public float myHeight = 1.8f;

    [Tooltip("如果为true，则使用gridTransform的格子数开根号计算大小")]
    public bool myAutoGridSize = true;

    [Tooltip("如果AutoGridSize为false，则使用此处配置的格子大小")]
    public int myManualGridSize = 1;

}

public class MySkillAgent : MyComponent<SkillAgentComponent,SkillAgentComponentInfo>
{
    public event Action<MySkill> OnSkillApply;
    public event Action<MySkill> OnSkillEnd;

    /// <summary>
    /// Both notify methods only raise their event; with no subscribers nothing happens.
    /// </summary>
    public void NotifySkillApply(MySkill skill)
    {
        OnSkillApply?.Invoke(skill);
    }
    public void NotifySkillEnd(MySkill skill)
    {
        OnSkillEnd?.Invoke(skill);
    }
}
