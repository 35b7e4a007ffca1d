// Stand-in for the engine's mc_basNCls7Lib COM interop library (network analysis), which can't
// be had here: a network held in memory and each analysis computed from it in plain code.
using System.Collections.Generic;
using System.Linq;
using mc_basObj7Lib;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Polygonize;

namespace mc_basNCls7Lib
{
    public enum meTraceType { emTraceDown = 0, emTraceUp = 1 }

    public enum mePathFlowType { emFlowWith = 0, emFlowAgainst = 1 }

    internal class NetEdge
    {
        public int From, To, Flow;
        public double Weight;
    }

    /// <summary>A network: nodes with a position and directed edges with a weight; IDs count from 1.</summary>
    public class mcNetCls
    {
        internal readonly List<Coordinate> Nodes = new List<Coordinate>();
        internal readonly List<NetEdge> Edges = new List<NetEdge>();

        /// <summary>Caller's: adds a node; returns its ID.</summary>
        public int AddNode(double x, double y)
        {
            Nodes.Add(new Coordinate(x, y));
            return Nodes.Count;
        }

        /// <summary>Caller's: adds an edge from one node to another; returns its ID.</summary>
        public int AddEdge(int from, int to, double weight)
        {
            Edges.Add(new NetEdge { From = from, To = to, Weight = weight });
            return Edges.Count;
        }

        /// <summary>Caller's: after a flow analysis, 1 when the edge flows from its from node, -1 when to it, 0 when no flow reaches it.</summary>
        public int GetFlow(int edgeID)
        {
            return Edges[edgeID - 1].Flow;
        }
    }

    /// <summary>Node IDs.</summary>
    public class mcNetFlagList : List<int> { }

    /// <summary>Node IDs that no analysis passes through.</summary>
    public class mcNetBarrierList : List<int> { }

    /// <summary>
    /// A path or a part of the network: its nodes, its edges and their summed weight; Center is
    /// the start or centre it belongs to, Limit the weight a centre may serve (ResAllocAnalyse).
    /// </summary>
    public class mcNetPart
    {
        public int Center;
        public double Limit, Weight;
        public mcLongList Nodes = new mcLongList(), Edges = new mcLongList();
    }

    public class mcPathInfos : List<mcNetPart> { }
    public class mcStartPathInfos : List<mcNetPart> { }
    public class mcConnectParts : List<mcNetPart> { }
    public class mcStopLocateInfos : List<mcNetPart> { }
    public class mcLoopSpaceInfos : List<mcNetPart> { }

    /// <summary>The centres, each with its Limit; the analysis fills their nodes and edges.</summary>
    public class mcAllocInfo : List<mcNetPart> { }

    public class mcNetAnalyse
    {
        private mcNetCls m_Net;
        private List<int> m_Flags = new List<int>();
        private List<int> m_Barriers = new List<int>();

        public int SetNetCls(mcNetCls net) { m_Net = net; return 1; }
        public int SetNetFlagList(mcNetFlagList flags) { m_Flags = flags.ToList(); return 1; }
        public int SetNetBarList(mcNetBarrierList barriers) { m_Barriers = barriers.ToList(); return 1; }
        public int ClearBarriers() { m_Barriers.Clear(); return 1; }
        public int ClearFlags() { m_Flags.Clear(); return 1; }

        /// <summary>
        /// Least weights from the sources (infinite where none reaches) and the edge each node is
        /// reached by; dir 1 along the edges, -1 against them, 0 both ways. Barriers are never
        /// passed; with stopAtZero, neither is an edge of weight 0 or less. Weights below 0 count as 0.
        /// </summary>
        private double[] Search(IEnumerable<int> sources, int dir, bool stopAtZero, out int[] via)
        {
            double[] dist = Enumerable.Repeat(double.PositiveInfinity, m_Net.Nodes.Count + 1).ToArray();
            via = new int[dist.Length];
            List<int> open = sources.Where(s => !m_Barriers.Contains(s)).ToList();
            foreach (int s in open) dist[s] = 0;
            while (open.Count > 0)
            {
                int u = open.OrderBy(n => dist[n]).First();
                open.Remove(u);
                for (int e = 1; e <= m_Net.Edges.Count; e++)
                {
                    NetEdge edge = m_Net.Edges[e - 1];
                    int v = dir >= 0 && edge.From == u ? edge.To : dir <= 0 && edge.To == u ? edge.From : 0;
                    double to = dist[u] + System.Math.Max(edge.Weight, 0);
                    if (v == 0 || (stopAtZero && edge.Weight <= 0) || m_Barriers.Contains(v) || to >= dist[v]) continue;
                    dist[v] = to;
                    via[v] = e;
                    if (!open.Contains(v)) open.Add(v);
                }
            }
            return dist;
        }

        private List<int> Reached(IEnumerable<int> sources, int dir, bool stopAtZero)
        {
            int[] via;
            double[] dist = Search(sources, dir, stopAtZero, out via);
            return Enumerable.Range(1, m_Net.Nodes.Count).Where(n => dist[n] < double.PositiveInfinity).ToList();
        }

        private double Weigh(mcNetPart part)
        {
            return part.Weight = part.Edges.Sum(e => m_Net.Edges[e - 1].Weight);
        }

        /// <summary>The nodes given and the edges between them (with stopAtZero, only those of weight above 0).</summary>
        private mcNetPart Part(List<int> nodes, bool stopAtZero)
        {
            mcNetPart part = new mcNetPart();
            part.Nodes.AddRange(nodes);
            part.Edges.AddRange(Enumerable.Range(1, m_Net.Edges.Count).Where(e => nodes.Contains(m_Net.Edges[e - 1].From)
                && nodes.Contains(m_Net.Edges[e - 1].To) && !(stopAtZero && m_Net.Edges[e - 1].Weight <= 0)));
            Weigh(part);
            return part;
        }

        /// <summary>The path that Search found to node to, from the source it came from.</summary>
        private mcNetPart PathTo(int to, int[] via)
        {
            mcNetPart path = new mcNetPart();
            for (int n = to; ; )
            {
                path.Nodes.Insert(0, n);
                if (via[n] == 0) break;
                path.Edges.Insert(0, via[n]);
                NetEdge edge = m_Net.Edges[via[n] - 1];
                n = edge.From == n ? edge.To : edge.From;
            }
            path.Center = path.Nodes[0];
            Weigh(path);
            return path;
        }

        /// <summary>The least-weight path through the flags in order; ifCanTour: the nearest flag next; ifCanRound: back to the first.</summary>
        public int PathAnalyse(bool ifCanTour, bool ifCanRound, ref mcPathInfos outInfo)
        {
            if (m_Flags.Count == 0) return 0;
            mcNetPart path = new mcNetPart();
            path.Nodes.Add(m_Flags[0]);
            List<int> left = m_Flags.Skip(1).ToList();
            while (left.Count > 0 || ifCanRound)
            {
                int[] via;
                double[] dist = Search(new[] { path.Nodes.Last() }, 1, false, out via);
                int next = left.Count == 0 ? m_Flags[0] : ifCanTour ? left.OrderBy(n => dist[n]).First() : left[0];
                if (dist[next] == double.PositiveInfinity) return 0;
                mcNetPart leg = PathTo(next, via);
                path.Nodes.AddRange(leg.Nodes.Skip(1));
                path.Edges.AddRange(leg.Edges);
                if (left.Count == 0) break;
                left.Remove(next);
            }
            path.Center = m_Flags[0];
            Weigh(path);
            outInfo = new mcPathInfos { path };
            return 1;
        }

        /// <summary>Each terminus that a start reaches, served from its nearest start.</summary>
        public int DeleliverAnalyse(mcNetFlagList starts, mcNetFlagList termini, ref mcStartPathInfos outInfo)
        {
            int[] via;
            double[] dist = Search(starts, 1, false, out via);
            outInfo = new mcStartPathInfos();
            outInfo.AddRange(termini.Where(t => dist[t] < double.PositiveInfinity).Select(t => PathTo(t, via)));
            return 1;
        }

        public int TraceAnalyse(bool PassFlag, meTraceType type, ref double AccWgtVal, ref mcLongList NodsInf, ref mcLongList EdgesInf)
        {
            return Common(new[] { Reached(m_Flags, type == meTraceType.emTraceUp ? -1 : 1, !PassFlag) }, !PassFlag, ref AccWgtVal, ref NodsInf, ref EdgesInf);
        }

        public int FindCommonAncestors(bool PassFlag, ref double AccWgtVal, ref mcLongList NodsInf, ref mcLongList EdgesInf)
        {
            return Common(m_Flags.Select(f => Reached(new[] { f }, -1, !PassFlag)), !PassFlag, ref AccWgtVal, ref NodsInf, ref EdgesInf);
        }

        public int FindCommonCostate(bool PassFlag, ref double AccWgtVal, ref mcLongList NodsInf, ref mcLongList EdgesInf)
        {
            return Common(m_Flags.Select(f => Reached(new[] { f }, 1, !PassFlag)), !PassFlag, ref AccWgtVal, ref NodsInf, ref EdgesInf);
        }

        /// <summary>The nodes in every one of the sets, the edges between them and their weight.</summary>
        private int Common(IEnumerable<List<int>> sets, bool stopAtZero, ref double weight, ref mcLongList nodes, ref mcLongList edges)
        {
            mcNetPart part = Part(sets.Aggregate((a, b) => a.Intersect(b).ToList()), stopAtZero);
            weight = part.Weight;
            nodes = part.Nodes;
            edges = part.Edges;
            return 1;
        }

        /// <summary>The connected parts, with barriers left out, that do (or do not) hold a flag.</summary>
        private mcConnectParts Parts(bool withFlag)
        {
            mcConnectParts parts = new mcConnectParts();
            List<int> seen = new List<int>(m_Barriers);
            foreach (int n in Enumerable.Range(1, m_Net.Nodes.Count).Where(n => !m_Barriers.Contains(n)))
            {
                if (seen.Contains(n)) continue;
                List<int> nodes = Reached(new[] { n }, 0, false);
                seen.AddRange(nodes);
                if (nodes.Any(m_Flags.Contains) == withFlag) parts.Add(Part(nodes, false));
            }
            return parts;
        }

        public int FindConnectedElem(ref mcConnectParts outInfo)
        {
            outInfo = Parts(true);
            return 1;
        }

        public int FindDisConnectedElem(ref mcConnectParts outInfo)
        {
            outInfo = Parts(false);
            return 1;
        }

        /// <summary>Sets each edge's flow away from the flags, whatever its direction; ifSaveDirect is kept only.</summary>
        public int FlowAnalyse(bool ifSaveDirect)
        {
            int[] via;
            double[] dist = Search(m_Flags, 0, false, out via);
            foreach (NetEdge edge in m_Net.Edges)
                edge.Flow = dist[edge.From] == double.PositiveInfinity || dist[edge.To] == double.PositiveInfinity ? 0
                    : dist[edge.From] < dist[edge.To] ? 1 : dist[edge.To] < dist[edge.From] ? -1 : 0;
            return 1;
        }

        /// <summary>From each flag, the paths that follow the flow to its ends; emFlowAgainst gives them from the end back.</summary>
        public int FlowPathAnalyse(bool PassFlag, mePathFlowType type, ref mcPathInfos outInfo)
        {
            mcPathInfos paths = new mcPathInfos();
            foreach (int flag in m_Flags) Follow(new mcNetPart { Center = flag, Nodes = new mcLongList { flag } }, !PassFlag, paths);
            if (type == mePathFlowType.emFlowAgainst)
                foreach (mcNetPart path in paths)
                {
                    path.Nodes.Reverse();
                    path.Edges.Reverse();
                }
            outInfo = paths;
            return 1;
        }

        private void Follow(mcNetPart path, bool stopAtZero, mcPathInfos paths)
        {
            int at = path.Nodes.Last();
            List<int> next = Enumerable.Range(1, m_Net.Edges.Count).Where(e =>
            {
                NetEdge edge = m_Net.Edges[e - 1];
                return (edge.Flow == 1 && edge.From == at || edge.Flow == -1 && edge.To == at) && !(stopAtZero && edge.Weight <= 0);
            }).ToList();
            if (next.Count == 0 && path.Edges.Count > 0)
            {
                Weigh(path);
                paths.Add(path);
            }
            foreach (int e in next)
            {
                mcNetPart longer = new mcNetPart { Center = path.Center };
                longer.Nodes.AddRange(path.Nodes);
                longer.Nodes.Add(m_Net.Edges[e - 1].From == at ? m_Net.Edges[e - 1].To : m_Net.Edges[e - 1].From);
                longer.Edges.AddRange(path.Edges);
                longer.Edges.Add(e);
                Follow(longer, stopAtZero, paths);
            }
        }

        private static IEnumerable<List<int>> Choose(List<int> from, int count, int start)
        {
            if (count == 0) yield return new List<int>();
            else
                for (int i = start; i <= from.Count - count; i++)
                    foreach (List<int> rest in Choose(from, count - 1, i + 1))
                    {
                        rest.Insert(0, from[i]);
                        yield return rest;
                    }
        }

        /// <summary>
        /// The centres, LocatCenterNum of the candidates, that serve the most stops within the
        /// limit and, among those, with least weight; each stop served from its nearest centre.
        /// </summary>
        public int LocatAnalyse(int centerNum, int limit, mcLongList centers, mcLongList stops, ref mcStopLocateInfos outInfo)
        {
            Dictionary<int, int[]> via = new Dictionary<int, int[]>();
            Dictionary<int, double[]> dist = new Dictionary<int, double[]>();
            foreach (int c in centers)
            {
                int[] cvia;
                dist[c] = Search(new[] { c }, 1, false, out cvia);
                via[c] = cvia;
            }
            List<int> best = null;
            double bestServed = -1, bestWeight = 0;
            foreach (List<int> chosen in Choose(centers, centerNum, 0))
            {
                List<double> near = stops.Select(s => chosen.Min(c => dist[c][s])).Where(d => d <= limit).ToList();
                if (near.Count > bestServed || near.Count == bestServed && near.Sum() < bestWeight)
                {
                    best = chosen;
                    bestServed = near.Count;
                    bestWeight = near.Sum();
                }
            }
            if (best == null) return 0;
            outInfo = new mcStopLocateInfos();
            foreach (int c in best)
            {
                mcNetPart part = new mcNetPart { Center = c };
                foreach (int s in stops.Where(s => dist[c][s] <= limit && best.OrderBy(o => dist[o][s]).First() == c))
                {
                    part.Nodes.Add(s);
                    part.Edges.AddRange(PathTo(s, via[c]).Edges.Except(part.Edges));
                }
                Weigh(part);
                outInfo.Add(part);
            }
            return 1;
        }

        /// <summary>The closed loops (the faces the edges bound) whose nodes all lie in the rectangle.</summary>
        public int LoopAnalyse(mcRect rect, ref mcLoopSpaceInfos outInfo)
        {
            Envelope box = new Envelope(rect.xmin, rect.xmax, rect.ymin, rect.ymax);
            GeometryFactory factory = new GeometryFactory();
            Polygonizer polygonizer = new Polygonizer();
            List<int> inside = Enumerable.Range(1, m_Net.Edges.Count).Where(e =>
                box.Covers(m_Net.Nodes[m_Net.Edges[e - 1].From - 1]) && box.Covers(m_Net.Nodes[m_Net.Edges[e - 1].To - 1])).ToList();
            foreach (int e in inside)
                polygonizer.Add(factory.CreateLineString(new[] { m_Net.Nodes[m_Net.Edges[e - 1].From - 1], m_Net.Nodes[m_Net.Edges[e - 1].To - 1] }));
            outInfo = new mcLoopSpaceInfos();
            foreach (Polygon loop in polygonizer.GetPolygons())
            {
                mcNetPart part = new mcNetPart();
                Coordinate[] ring = loop.Shell.Coordinates;
                for (int i = 1; i < ring.Length; i++)
                {
                    int a = m_Net.Nodes.IndexOf(ring[i - 1]) + 1, b = m_Net.Nodes.IndexOf(ring[i]) + 1;
                    part.Nodes.Add(b);
                    part.Edges.Add(inside.First(e => m_Net.Edges[e - 1].From == a && m_Net.Edges[e - 1].To == b
                        || m_Net.Edges[e - 1].From == b && m_Net.Edges[e - 1].To == a));
                }
                Weigh(part);
                outInfo.Add(part);
            }
            return 1;
        }

        /// <summary>Each node given to its nearest centre that reaches it within that centre's Limit.</summary>
        public int ResAllocAnalyse(ref mcAllocInfo allocInfo)
        {
            List<int[]> via = new List<int[]>();
            List<double[]> dist = new List<double[]>();
            foreach (mcNetPart centre in allocInfo)
            {
                int[] cvia;
                dist.Add(Search(new[] { centre.Center }, 1, false, out cvia));
                via.Add(cvia);
                centre.Nodes = new mcLongList();
                centre.Edges = new mcLongList();
            }
            for (int n = 1; n <= m_Net.Nodes.Count; n++)
            {
                int best = -1;
                for (int c = 0; c < allocInfo.Count; c++)
                    if (dist[c][n] <= allocInfo[c].Limit && (best < 0 || dist[c][n] < dist[best][n])) best = c;
                if (best < 0) continue;
                allocInfo[best].Nodes.Add(n);
                if (via[best][n] != 0) allocInfo[best].Edges.Add(via[best][n]);
            }
            foreach (mcNetPart centre in allocInfo) Weigh(centre);
            return 1;
        }
    }
}
