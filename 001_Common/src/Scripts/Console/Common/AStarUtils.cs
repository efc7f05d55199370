/*
 * Finds a grid path for a unit that may cover several cells, using A* over four-way moves with a
 * cost of one per step. FindPath seeds a start node and calls DoFindPath, which grows an open list
 * kept sorted by InsertLeaf and scores each node with CalcPredictValue. FindPath then walks the
 * returned node's PreNode chain back to the start and cuts the path to the move budget. When no
 * node reaches the target zone, the created node nearest to it is used instead. Each thread reuses
 * its own scratch collections, which are cleared at the start of every search.
 */
using System.Collections.Generic;

namespace Common
{
    public class AStarUtils
    {
        /// <summary>
        /// Search node: Value counts steps taken from the start and PredictValue is the estimated
        /// remaining distance. Their sum orders the open list.
        /// </summary>
        internal class AStarNode
        {
            public Pos2d Pos;
            public float Value;
            public float PredictValue;
            public AStarNode PreNode;//正向寻找路线

            public AStarNode(Pos2d pos, float value, float predictValue, AStarNode preNode)
            {
                Pos = pos;
                Value = value;
                PredictValue = predictValue;
                PreNode = preNode;
            }
        }

        /// <summary>
        /// Orthogonal neighbours only, so no diagonal moves are ever generated.
        /// </summary>
        private static readonly List<Pos2d> ConnectPosList = new List<Pos2d>()
        {
            new Pos2d(-1, 0),
            new Pos2d(1, 0),
            new Pos2d(0, -1),
            new Pos2d(0, 1),
        };

        private static float ConnectPosDist = 1;

        /// <summary>
        /// Each thread gets its own set and node list, so searches on different threads share no
        /// state. QueryTempPosSet and QueryTmpNodeList reset them before each search.
        /// </summary>
        [System.ThreadStatic]
        private static HashSet<Pos2d> TmpPositions = null;

        [System.ThreadStatic]
        private static List<AStarNode> TmpNodeList = null;

        private static HashSet<Pos2d> QueryTempPosSet()
        {
            if (TmpPositions == null)
            {
                TmpPositions = new HashSet<Pos2d>();
            }
            else
            {
                TmpPositions.Clear();
            }

            return TmpPositions;
        }

        private static List<AStarNode> QueryTmpNodeList() {
            if (TmpNodeList == null) {
                TmpNodeList = new List<AStarNode>();
            }
            else {
                TmpNodeList.Clear();
            }

            return TmpNodeList;
        }

        /// <summary>
        /// Returns positions starting with startPos and holding at most moveDist + 1 entries. It
        /// gives an empty list when the unit is already there or no step gets closer, and null when
        /// the search yields no node. For example, a six-cell path with moveDist 3 returns its
        /// first four cells.
        /// </summary>
        public static List<Pos2d> FindPath(int[,] mapMasks, Pos2d startPos, Pos2d endPos, List<Pos2d> bodyRanges,
            int moveMask, int moveDist, int preferDist, bool preciseTarget)
        {
            var firstNode = new AStarNode(startPos, 0, CalcPredictValue(startPos, endPos, bodyRanges, preciseTarget),
                null);
            List<Pos2d> path = new List<Pos2d>();
            if (startPos == endPos)
            {
                return path;
            }

            var finalNode = DoFindPath(mapMasks, startPos, firstNode, endPos, bodyRanges, moveMask, preferDist, preciseTarget);
            if (finalNode == null)
            {
                return null;
            }

            // PreNode links run from the final node back to the start, so the list is built
            // backwards and reversed below.
            do
            {
                path.Add(finalNode.Pos);
                finalNode = finalNode.PreNode;
            } while (finalNode != null);

            // Only the start node came back, so nothing better than standing still was found.
            if (path.Count == 1)
            {
                return new List<Pos2d>();
            }

            path.Reverse();
            if (path.Count <= moveDist + 1)
            {
                return path;
            }

            return path.GetRange(0,  moveDist + 1);
        }

        /// <summary>
        /// With preciseTarget set, the unit's anchor cell must approach endPos; otherwise the
        /// nearest of its body cells counts. For example, offsets (0,0) and (1,0) at (2,2) with end
        /// (5,2) take the estimate from cell (3,2). An empty bodyRanges leaves float.MaxValue.
        /// </summary>
        private static float CalcPredictValue(Pos2d pos, Pos2d endPos, List<Pos2d> bodyRanges, bool preciseTarget)
        {
            if (preciseTarget)
            {
                return Pos2d.Distance(pos, endPos);
            }
            
            var predictValue = System.Single.MaxValue;
            foreach (var offset in bodyRanges)
            {
                var dist = Pos2d.Distance(pos + offset, endPos);
                if (dist < predictValue)
                {
                    predictValue = dist;
                }
            }

            return predictValue;
        }

        /// <summary>
        /// Returns the first popped node whose estimate is within preferDist; otherwise it returns
        /// the created node with the lowest estimate.
        /// </summary>
        private static AStarNode DoFindPath(int[,] mapMasks, Pos2d startPos, AStarNode node, Pos2d endPos, List<Pos2d> bodyRanges, int moveMask, int preferDist, bool preciseTarget)
        {
            var leafs = new LinkedList<AStarNode>();

            // A position is marked visited when it is first generated, blocked or not, so each
            // cell is tested at most once per search.
            var visited = QueryTempPosSet();
            visited.Add(startPos);

            var nodes = QueryTmpNodeList();
            nodes.Add(node);

            // Cells the body covers at startPos are exempt from the passability test below.
            var oldPoses = new List<Pos2d>(bodyRanges.Count);
            foreach (var offset in bodyRanges)
            {
                oldPoses.Add(startPos + offset);
            }

            do
            {
                foreach (var connectPos in ConnectPosList)
                {
                    var newPos = connectPos + node.Pos;
                    if (visited.Contains(newPos))
                    {
                        continue;
                    }

                    visited.Add(newPos);
                    var allCanMove = true;
                    foreach (var offset in bodyRanges)
                    {
                        var testPos = newPos + offset;
                        if (oldPoses.Contains(testPos))
                        {
                            continue;
                        }

                        if (testPos.X < 0 || testPos.X >= mapMasks.GetLength(0) || testPos.Y < 0 ||
                            testPos.Y >= mapMasks.GetLength(1))
                        {
                            allCanMove = false;
                            break;
                        }

                        // A cell blocks when it has any bit outside moveMask. For example, with
                        // moveMask 0b011 a cell of 0b100 blocks and a cell of 0b001 passes.
                        if (((~moveMask) & mapMasks[testPos.X, testPos.Y]) != 0)
                        {
                            allCanMove = false;
                            break;
                        }
                    }

                    if (!allCanMove)
                    {
                        continue;
                    }

                    var predictValue = CalcPredictValue(newPos, endPos, bodyRanges, preciseTarget);
                    var newNode = new AStarNode(newPos, node.Value + ConnectPosDist,
                        predictValue, node);
                    
                    nodes.Add(newNode);
                    InsertLeaf(leafs, newNode);
                }

                if (leafs.Count <= 0)
                {
                    // 当openList为空或遍历完目标节点时就结束  
                    break;
                }

                node = leafs.First.Value;
                leafs.RemoveFirst();
            } while (node.PredictValue > preferDist);

            if (node.PredictValue <= preferDist)
            {
                return node;
            }

            //从访问过的路径找一条离目标最近的路
            var minPredictValue = System.Single.MaxValue;
            AStarNode minPredictNode = null;
            foreach (var eachNode in nodes)
            {
                // The strict comparison keeps the earliest created node on ties, so the start node
                // wins when nothing got closer.
                if (eachNode.PredictValue < minPredictValue)
                {
                    minPredictNode = eachNode;
                    minPredictValue = eachNode.PredictValue;
                }
            }

            return minPredictNode;
        }

        /// <summary>
        /// Scans the list linearly, and a node with equal priority goes after the existing ones.
        /// For example, with priorities 3, 5, 5, 7 a new 5 is inserted before the 7.
        /// </summary>
        private static void InsertLeaf(LinkedList<AStarNode> leafs, AStarNode node)
        {
            // 将节点插入openList 并按该节点优先级 升序排列
            var each = leafs.First;
            while (each != null)
            {
                if (node.Value + node.PredictValue < each.Value.Value + each.Value.PredictValue)
                {
                    leafs.AddBefore(each, node);
                    return;
                }

                each = each.Next;
            }

            leafs.AddLast(node);
        }
    }
}
