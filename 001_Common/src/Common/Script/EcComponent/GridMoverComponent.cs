/*
 * Answers movement questions for a grid entity by combining its GridTransformComponent with the
 * root entity's GridGroundComponent. Its own MoveMask decides which cells block it, and
 * PropComponent's MoveDist sets the default range. Awake caches both components and seeds MoveMask
 * from the info, so the queries need Awake to have run first.
 */
using System.Collections.Generic;
using GFrameCore;
using MessagePack;
using UnityEngine;

namespace Common
{
    [System.Serializable]
    public class GridMoverComponentInfo : EcComponentInfo
    {
        /// <summary>
        /// Seeds MoveMask in Awake; it defaults to 1 when the info does not override it.
        /// </summary>
        public int MoveBlockMask = 1;
    }

    [MessagePackObject]
    [Require(typeof(PropComponent))]
    [ExplicitOpcode((ushort) OpCode.GridMoverComponent)]
    public class GridMoverComponent : EcComponent<GridMoverComponentInfo>
    {
        [Key(0)]
        public int MoveMask
        {
            get { return _MoveMask; }
            set
            {
                _MoveMask = value;
                Dirty();
            }
        }

        private int _MoveMask;

        private PropComponent PropComp;

        private GridGroundComponent GridGround;


        public override void Awake()
        {
            // Writes the backing field directly, so seeding the mask from config does not call
            // Dirty.
            _MoveMask = Info.MoveBlockMask;
            PropComp = GetComponent<PropComponent>();
            GridGround = Container.RootEntity.GetComponent<GridGroundComponent>();
        }

        /// <summary>
        /// Rotates each body offset into the current facing and passes the set to the ground's path
        /// finder. A negative maxMoveDist, which is the default, means "use the MoveDist property",
        /// truncated to int.
        /// </summary>
        public List<Pos2d> FindPath(Pos2d targetPos, int preferDist, bool preciseTarget, int maxMoveDist = -1)
        {
            List<Pos2d> moveRanges = new List<Pos2d>(GridTransform.Info.BodyRanges.Count);
            foreach (var vector2 in GridTransform.Info.BodyRanges)
            {
                moveRanges.Add(GridTransform.LocalToWorldDir(vector2));
            }

            if (maxMoveDist < 0)
            {
                //计算最大移动距离
                maxMoveDist = (int) PropComp.GetProp(PropType.MoveDist);
            }

            return GridGround.FindPath(GridTransform.Pos, targetPos, moveRanges, MoveMask, maxMoveDist, preferDist, preciseTarget);
        }

        /// <summary>
        /// Tests the cell with the entity's current direction, body shape and MoveMask;
        /// GridTransform.RangeList is passed along with them.
        /// </summary>
        public bool CanStand(Pos2d pos)
        {
            return GridTransform.GridGround.CanStand(pos, GridTransform.Direction, GridTransform.Info.BodyRanges, MoveMask, GridTransform.RangeList);
        }

        public List<Pos2d> CalcAllMovablePos()
        {
            int moveDist = (int) PropComp.GetProp(PropType.MoveDist);
            
            return CalcAllMovablePos(GridTransform.Pos, moveDist);
        }
        
        /// <summary>
        /// Scans a (2*moveDist+1) square of offsets, which is 25 offsets for moveDist 2. It keeps
        /// those whose Magnitude does not exceed moveDist and whose cell passes CanStand. Each cell
        /// is tested on its own, so whether a walking route exists is not checked. The center is
        /// always included, even if the entity cannot stand there.
        /// </summary>
        public List<Pos2d> CalcAllMovablePos(Pos2d center,int moveDist)
        {
            var list = new List<Pos2d>()
            {
                center,
            };
            for (int i = -moveDist; i <= moveDist; i++)
            {
                for (int j = -moveDist; j <= moveDist; j++)
                {
                    Pos2d offset = new Pos2d(i, j);
                    if (offset.Magnitude() > moveDist) continue;
                    var pos = center + offset;
                    if (CanStand(pos))
                        list.Add(pos);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns the current position when the ground finds no standable cell within maxDist.
        /// </summary>
        public Pos2d FindNearCanStandPos(Pos2d targetPos, int maxDist)
        {
            if (GridTransform.GridGround.FindNearCanStandPos(targetPos, GridTransform.Direction, GridTransform.Info.BodyRanges, MoveMask, maxDist, out var pos, GridTransform.RangeList))
            {
                return pos;
            }

            return GridTransform.Pos;
        }
        
        
        /// <summary>
        /// Walks outward from the current position for up to maxDist steps, stepping only to
        /// 8-neighbours that are standable and strictly closer to targetPos. A cell with no such
        /// neighbour becomes a final candidate, and so does every cell still on the frontier after
        /// the last step. The result is the candidate nearest the target. With maxDist 0 or less,
        /// the only candidate is the current position, so that is returned.
        /// </summary>
        public Pos2d FindNearCanStandPosLinked(Pos2d targetPos, int maxDist)
        {
            
            List<Pos2d> validLastPosList=new List<Pos2d>();
            HashSet<Pos2d> set=new HashSet<Pos2d>();
            List<Pos2d> preLevelList=new List<Pos2d>(){GridTransform.Pos};
            List<Pos2d> ringList=new List<Pos2d>();



            for (int i = 1; i <= maxDist; i++)
            {
                //寻找这一圈能站的格子
                foreach (var prePos in preLevelList)
                {
                    bool have = false;
                    var distToTarget = Pos2d.RealDistance(prePos, targetPos);

                    foreach (var dir in MyMath.EightDirs)
                    {
                        var pos = prePos + dir;
                        // The set keeps a cell from being examined twice, even when it is
                        // reachable from several cells of the previous ring.
                        if (!set.Add(pos)) continue;
                        if (Pos2d.RealDistance(pos, targetPos) >= distToTarget) continue; //只找更近的

                        if (CanStand(pos))
                        {
                            have = true;
                            ringList.Add(pos);
                        }
                    }


                    if (!have)
                    {
                        validLastPosList.Add(prePos);
                    }
                }

                // Swaps the two lists instead of allocating: the frontier becomes the new ring,
                // and the old list is cleared to collect the next ring.
                List<Pos2d> temp = preLevelList;
                preLevelList = ringList;
                ringList = temp;
                ringList.Clear();
            }

            validLastPosList.AddRange(preLevelList);
            float near = float.MaxValue;
            Pos2d nearPos = GridTransform.Pos;
            foreach (var pos in validLastPosList)
            {
                float dist = Pos2d.RealDistance(pos, targetPos);
                // A strict comparison means the earliest candidate wins a tie, with dead ends
                // found earlier coming before the final frontier.
                if (dist < near)
                {
                    near = dist;
                    nearPos = pos;
                }

            }
            return nearPos;
        }

        public override ushort GetOpCode()
        {
            return (ushort) OpCode.GridMoverComponent;
        }
    }
}
