/*
 * Holds a graph of points joined by segments and answers two queries on it. SamplePosition snaps a
 * position to the nearest point on any segment. CalcPath snaps both ends that way; when they fall
 * on different segments, it runs Dijkstra over the mesh points plus two temporary nodes for the
 * snapped ends. The path it returns is the start, the mesh points passed through, and the end.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    /// <summary>线路导航网：点与连接两点的线段（Config/LineNav/&lt;id&gt;.json）</summary>
    public class LNMesh
    {
        public List<Vector3> Points = new List<Vector3>();
        /// <summary>
        /// Each entry holds two indices into Points; only elements 0 and 1 are read.
        /// </summary>
        public List<int[]> Lines = new List<int[]>();
    }

    public class LNSample
    {
        /// <summary>网上离采样点最近的位置</summary>
        public Vector3 Pos;
        /// <summary>所在线段的下标</summary>
        public int Line;
    }

    /// <summary>在线路网上采样与寻路</summary>
    public static class LineNavgation
    {
        public static LNSample SamplePosition(LNMesh mesh, Vector3 pos)
        {
            LNSample best = null;
            float bestDist = float.MaxValue;
            for (int i = 0; i < mesh.Lines.Count; i++)
            {
                Vector3 a = mesh.Points[mesh.Lines[i][0]];
                Vector3 b = mesh.Points[mesh.Lines[i][1]];
                Vector3 ab = b - a;
                // t is the projection of pos onto ab, clamped to [0,1]. Example: a=(0,0,0),
                // b=(10,0,0), pos=(4,3,0) gives t=0.4, p=(4,0,0) and a squared distance of 9. A
                // zero-length segment uses its first point.
                float t = ab.sqrMagnitude > 0 ? Mathf.Clamp01(Vector3.Dot(pos - a, ab) / ab.sqrMagnitude) : 0;
                Vector3 p = a + ab * t;
                float dist = (pos - p).sqrMagnitude;
                // Strict less-than keeps the first segment on ties.
                if (dist < bestDist)
                {
                    bestDist = dist;
                    best = new LNSample { Pos = p, Line = i };
                }
            }
            // With no segments the sample is pos itself, with Line -1.
            return best ?? new LNSample { Pos = pos, Line = -1 };
        }

        /// <summary>沿线路的最短路径；fixTargetPos 为假时终点取 targetPos 本身</summary>
        public static List<Vector3> CalcPath(LNMesh mesh, Vector3 sourcePos, Vector3 targetPos, bool fixTargetPos)
        {
            var src = SamplePosition(mesh, sourcePos);
            var dst = SamplePosition(mesh, targetPos);
            var path = new List<Vector3> { src.Pos };
            // On the same segment, or with no segments, no search runs and the path goes from the
            // snapped start straight to the end.
            if (src.Line >= 0 && src.Line != dst.Line)
            {
                // 点 0..n-1 为网点，n 为起点，n+1 为终点；Dijkstra
                int n = mesh.Points.Count;
                var pos = new List<Vector3>(mesh.Points) { src.Pos, dst.Pos };
                // The start and end nodes link to both endpoints of their own segment; the
                // original segment also stays in the list.
                var edges = new List<int[]>(mesh.Lines)
                {
                    new[] { n, mesh.Lines[src.Line][0] }, new[] { n, mesh.Lines[src.Line][1] },
                    new[] { n + 1, mesh.Lines[dst.Line][0] }, new[] { n + 1, mesh.Lines[dst.Line][1] },
                };
                var dist = new float[n + 2];
                var prev = new int[n + 2];
                var done = new bool[n + 2];
                for (int i = 0; i < dist.Length; i++)
                {
                    dist[i] = float.MaxValue;
                    prev[i] = -1;
                }
                dist[n] = 0;
                // Each pass fixes the nearest unfinished node. The loop ends once the end node n+1
                // is chosen, or once no reachable node is left and cur becomes -1. Each pass scans
                // all edges and all nodes.
                for (int cur = n; cur >= 0 && cur != n + 1;)
                {
                    done[cur] = true;
                    foreach (var e in edges)
                    {
                        int next = e[0] == cur ? e[1] : e[1] == cur ? e[0] : -1;
                        float d = next < 0 ? 0 : dist[cur] + Vector3.Distance(pos[cur], pos[next]);
                        if (next >= 0 && d < dist[next])
                        {
                            dist[next] = d;
                            prev[next] = cur;
                        }
                    }
                    cur = -1;
                    for (int i = 0; i < dist.Length; i++)
                    {
                        if (!done[i] && dist[i] < float.MaxValue && (cur < 0 || dist[i] < dist[cur]))
                        {
                            cur = i;
                        }
                    }
                }
                var middle = new List<Vector3>();
                // Walks predecessors back from the end and excludes both temporary nodes, so
                // middle holds only mesh points, in travel order. If the end was never reached,
                // prev[n+1] is -1 and middle stays empty.
                for (int i = prev[n + 1]; i >= 0 && i != n; i = prev[i])
                {
                    middle.Insert(0, pos[i]);
                }
                path.AddRange(middle);
            }
            path.Add(fixTargetPos ? dst.Pos : targetPos);
            return path;
        }
    }
}
