/*
 * Tracks an entity's grid cell and facing, serialized as _Pos and _Direction. RangeList holds the
 * world cells the body covers, built from Info.BodyRanges rotated by Direction and offset by Pos.
 * The Pos setter and TurnTo pass changes to the root GridGroundComponent by calling LeavePos
 * before the move and EnterPos after it, then raise OnPosUpdated with the old cell. Start builds
 * RangeList and registers with the ground, and End unregisters.
 */
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using Newtonsoft.Json;
using UnityEngine;

namespace Common
{
    [System.Serializable]
    public class GridTransformComponentInfo : EcComponentInfo
    {
        public List<Pos2d> BodyRanges;
        public Vector2 RealCenter;
        public GroundType GroundType;
    }

    [MessagePackObject]
    [ExplicitOpcode((ushort) OpCode.GridTransformComponent)]
    public class GridTransformComponent : EcComponent<GridTransformComponentInfo>
    {
        /// <summary>
        /// This field is serialized directly and bypasses the Pos setter, so RangeList is only
        /// rebuilt on the next Pos or Direction change or in Start.
        /// </summary>
        [Key(0)] public Pos2d _Pos;

        [Key(1)] public Direction _Direction;

        //计算后的碰撞体数据
        [IgnoreMember]
        [JsonIgnore]
        public List<Pos2d> RangeList = new List<Pos2d>();

        public delegate void PosUpdatedDel(GridTransformComponent transform, Pos2d prePos);

        public delegate void DirUpdatedDel(GridTransformComponent transform, Direction preDir);

        public event PosUpdatedDel OnPosUpdated;

        public event DirUpdatedDel OnDirUpdated;

        [IgnoreMember]
        [JsonIgnore]
        public Pos2d Pos
        {
            get { return _Pos; }
            set
            {
                // Setting the same cell does nothing, so no ground calls, Dirty or event happen.
                if (_Pos == value) return;
                if (!Equals(GridGround, null))
                {
                    // LeavePos runs while _Pos and RangeList still describe the old cells, and
                    // EnterPos runs after both have been updated.
                    GridGround.LeavePos(this);
                }

                var prePos = Pos;
                _Pos = value;
                UpdateRangeList();

                Dirty();
                if (!Equals(GridGround, null))
                {
                    GridGround.EnterPos(this);
                }

                if (OnPosUpdated != null)
                {
                    OnPosUpdated.Invoke(this, prePos);
                }
            }
        }

        [IgnoreMember]
        [JsonIgnore]
        public Direction Direction
        {
            get { return _Direction; }
            set
            {
                // Updates RangeList, Dirty and OnDirUpdated but does not call LeavePos or EnterPos
                // on the ground.
                if (_Direction == value) return;
                var preDir = Direction;
                _Direction = value;
                UpdateRangeList();
                Dirty();
                if (OnDirUpdated != null) OnDirUpdated.Invoke(this, preDir);
            }
        }

        [IgnoreMember]
        [JsonIgnore]
        public GridGroundComponent GridGround
        {
            get
            {
                // Returns null while no Container is attached, so the Pos setter and TurnTo skip
                // the ground calls in that state.
                if (Equals(_GridGround, null) && !Equals(Container, null))
                {
                    _GridGround = Container.RootEntity.GetComponent<GridGroundComponent>();
                }

                return _GridGround;
            }
        }

        private GridGroundComponent _GridGround;

        public override void Start()
        {
            // Builds RangeList before AddTransform so the ground receives the occupied cells.
            UpdateRangeList();
            GridGround.AddTransform(this);
        }

        public override void End(MySerializable userData)
        {
            GridGround.RemoveTransform(this);
        }

        /// <summary>
        /// Turning keeps the body's real center in place by shifting _Pos by CalcOriginOffset. _Pos
        /// is written directly so the Pos setter does not raise a second ground notification. The
        /// Direction setter then rebuilds RangeList and calls Dirty, and OnPosUpdated fires only if
        /// the shift was nonzero.
        /// </summary>
        public void TurnTo(Direction dir)
        {
            if (Direction == dir) return;

            var offset = CalcOriginOffset(Info.RealCenter, Direction, dir);
            if (!Equals(GridGround, null))
            {
                GridGround.LeavePos(this);
            }

            var prePos = _Pos;
            _Pos += offset;
            Direction = dir;
            if (!Equals(GridGround, null))
            {
                GridGround.EnterPos(this);
            }

            if (prePos != _Pos && OnPosUpdated != null)
            {
                OnPosUpdated.Invoke(this, prePos);
            }
        }

        //直接根据浮点数算,不受碰撞体形状影响,所以你要转体型相同的
        public static Pos2d CalcOriginOffset(Vector2 realCenter, Direction preDir, Direction targetDir)
        {
            if (preDir == targetDir) return Pos2d.Zero;
            var preReal = MyMath.Rotate(realCenter, preDir);
            var targetReal = MyMath.Rotate(realCenter, targetDir);
            var dist = preReal - targetReal;
            return new Pos2d((int) System.Math.Round(dist.x), (int) System.Math.Round(dist.y));
        }

        /// <summary>
        /// Faces toward another cell and does nothing when the cell is the current one.
        /// </summary>
        public void TurnTo(Pos2d pos)
        {
            if (pos == Pos) return;

            TurnTo(Pos2d.LookDirection(Pos, pos));
        }

        /// <summary>
        /// Rotates a local offset by the facing and adds the current cell; LocalToWorldDir does
        /// only the rotation.
        /// </summary>
        public Pos2d LocalToWorldPos(Pos2d pos)
        {
            return this.Pos + Direction * pos;
        }

        public Pos2d LocalToWorldDir(Pos2d pos)
        {
            return Direction * pos; //不影响原来的
        }

        private void UpdateRangeList()
        {
            RangeList.Clear();
            foreach (var vector2 in Info.BodyRanges)
            {
                RangeList.Add(Pos + LocalToWorldDir(vector2));
            }
        }

        public override ushort GetOpCode()
        {
            return (ushort) OpCode.GridTransformComponent;
        }
    }
}
