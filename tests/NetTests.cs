/*
 * Runs each analysis of NetClsAnlyOper on a small directed network and checks the node lists, edge
 * lists and weights it returns. Oper builds a fresh network for each test, attaches it with
 * SetNetCls, then sets the flag list. Tests then change flags or barriers on the same operator and
 * analyse again. The flow test builds its own network the same way.
 */
using System.Linq;
using mc_basNCls7Lib;
using mc_basObj7Lib;
using Xunit;

namespace MapGisSpcAnly.Tests
{
    public class NetTests
    {
        // 4(0,10) -> 5(10,10) -> 6(20,10)     edges 1..9 as listed, weights below;
        //   ^          ^          ^           6 -> 1 has weight 0; 7 -> 8 stands apart
        // 1(0,0)  -> 2(10,0)  -> 3(20,0)      7(50,0) -> 8(60,0)
        static readonly int[][] Edges = { new[] { 1, 2 }, new[] { 2, 3 }, new[] { 1, 4 }, new[] { 4, 5 }, new[] { 5, 6 },
            new[] { 2, 5 }, new[] { 3, 6 }, new[] { 7, 8 }, new[] { 6, 1 } };
        /// <summary>
        /// Weights lines up with Edges by index, so edge number e+1 runs Edges[e][0] -&gt;
        /// Edges[e][1] with cost Weights[e]; for example, edge 6 is 2 -&gt; 5 with cost 1, and edge
        /// 9 is 6 -&gt; 1 with cost 0.
        /// </summary>
        static readonly double[] Weights = { 1, 1, 5, 1, 1, 1, 2, 2, 0 };

        static NetClsAnlyOper Oper(params int[] flags)
        {
            mcNetCls net = new mcNetCls();
            // Nodes are added in the order the diagram numbers them, so they get ids 1 to 8.
            foreach (double[] xy in new[] { new[] { 0.0, 0 }, new[] { 10.0, 0 }, new[] { 20.0, 0 }, new[] { 0.0, 10 },
                new[] { 10.0, 10 }, new[] { 20.0, 10 }, new[] { 50.0, 0 }, new[] { 60.0, 0 } })
                net.AddNode(xy[0], xy[1]);
            for (int e = 0; e < Edges.Length; e++) net.AddEdge(Edges[e][0], Edges[e][1], Weights[e]);
            NetClsAnlyOper oper = new NetClsAnlyOper();
            oper.SetNetCls(net);
            mcNetFlagList list = new mcNetFlagList();
            list.AddRange(flags);
            oper.SetNetFlagList(list);
            return oper;
        }

        [Fact]
        public void PathAnalyse_ThroughFlags()
        {
            NetClsAnlyOper oper = Oper(1, 6);
            // The cheapest route is 1 -> 2 -> 5 -> 6 over edges 1, 6, 5, costing 1+1+1 = 3. Going
            // through 4 costs 5+1+1 = 7, and going through 3 costs 1+1+2 = 4.
            mcNetPart path = Assert.Single(oper.PathAnalyse(false, false));
            Assert.Equal(new[] { 1, 2, 5, 6 }, path.Nodes);
            Assert.Equal(new[] { 1, 6, 5 }, path.Edges);
            Assert.Equal(3, path.Weight);
            oper.ClearFlags();
            // With no flags left, the analysis returns null rather than an empty list.
            Assert.Null(oper.PathAnalyse(false, false));
            oper.SetNetFlagList(new mcNetFlagList { 1, 6, 2 });
            // Flags are visited in order: after reaching 6, the cost-0 edge 6 -> 1 leads back so
            // that 1 -> 2 reaches flag 2. With the first argument true, only 1, 2, 5, 6 is
            // expected.
            Assert.Equal(new[] { 1, 2, 5, 6, 1, 2 }, oper.PathAnalyse(false, false)[0].Nodes);
            Assert.Equal(new[] { 1, 2, 5, 6 }, oper.PathAnalyse(true, false)[0].Nodes);
            oper.SetNetFlagList(new mcNetFlagList { 1, 3 });
            // With the second argument true, the path continues from the last flag back to 1, here
            // through edge 9.
            Assert.Equal(new[] { 1, 2, 3, 6, 1 }, oper.PathAnalyse(false, true)[0].Nodes);
            oper.SetNetFlagList(new mcNetFlagList { 1, 6 });
            oper.SetNetBarList(new mcNetBarrierList { 5 });
            // With barrier 5 set, the cost-3 route is not used, and the next cheapest, cost 4, is
            // taken.
            Assert.Equal(new[] { 1, 2, 3, 6 }, oper.PathAnalyse(false, false)[0].Nodes);
        }

        [Fact]
        public void DeleliverAnalyse_FromNearestStart()
        {
            mcStartPathInfos paths = Oper().DeleliverAnalyse(new mcNetFlagList { 1, 4 }, new mcNetFlagList { 5, 3 });
            // Stop 5 goes to start 4, because 4 -> 5 costs 1 while the route from 1 costs 2. Stop
            // 3 goes to start 1, because 1 -> 2 -> 3 costs 2.
            Assert.Equal(new[] { 4, 1 }, paths.Select(p => p.Center));
            Assert.Equal(new[] { 4, 5 }, paths[0].Nodes);
            Assert.Equal(new[] { 1, 2 }, paths[1].Edges);
        }

        [Fact]
        public void TraceAnalyse_DownAndUpstream()
        {
            NetClsAnlyOper oper = Oper(2);
            double weight;
            mcLongList nodes, edges;
            Assert.Equal(1, oper.TraceAnalyse(false, meTraceType.emTraceDown, out weight, out nodes, out edges));
            // The walk from 2 covers edges 2, 6, 5 and 7, whose weights add up to 1+1+1+2 = 5.
            Assert.Equal(new[] { 2, 3, 5, 6 }, nodes);
            Assert.Equal(new[] { 2, 5, 6, 7 }, edges);
            Assert.Equal(5, weight);
            oper.TraceAnalyse(true, meTraceType.emTraceDown, out weight, out nodes, out edges);
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, nodes);
            oper.TraceAnalyse(false, meTraceType.emTraceUp, out weight, out nodes, out edges);
            Assert.Equal(new[] { 1, 2 }, nodes);
        }

        [Fact]
        public void FindCommonAncestorsAndCostate()
        {
            double weight;
            mcLongList nodes, edges;
            // 1 and 2 lead to both flags 5 and 3, over edge 1.
            Assert.Equal(1, Oper(5, 3).FindCommonAncestors(false, out weight, out nodes, out edges));
            Assert.Equal(new[] { 1, 2 }, nodes);
            Assert.Equal(new[] { 1 }, edges);
            // 5 and 6 are reached from both 2 and 4, over edge 5.
            Assert.Equal(1, Oper(2, 4).FindCommonCostate(false, out weight, out nodes, out edges));
            Assert.Equal(new[] { 5, 6 }, nodes);
            Assert.Equal(new[] { 5 }, edges);
        }

        [Fact]
        public void FindConnectedAndDisConnectedElem()
        {
            NetClsAnlyOper oper = Oper(7);
            // Node 7 belongs only to the 7 -> 8 part, whose single edge 8 weighs 2.
            mcNetPart part = Assert.Single(oper.FindConnectedElem());
            Assert.Equal(new[] { 7, 8 }, part.Nodes);
            Assert.Equal(2, part.Weight);
            part = Assert.Single(oper.FindDisConnectedElem());
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, part.Nodes);
        }

        [Fact]
        public void FlowAnalyseAndFlowPathAnalyse()
        {
            mcNetCls net = new mcNetCls();
            for (int i = 0; i < 4; i++) net.AddNode(i, 0);
            net.AddEdge(2, 1, 1);
            net.AddEdge(2, 3, 1);
            net.AddEdge(4, 2, 1);
            NetClsAnlyOper oper = new NetClsAnlyOper();
            oper.SetNetCls(net);
            oper.SetNetFlagList(new mcNetFlagList { 1 });
            Assert.Equal(1, oper.FlowAnalyse(false));
            // Only the edge pointing away from flag 1, edge 2 (2 -> 3), is expected to read 1.
            // Edges 1 (2 -> 1) and 3 (4 -> 2) point toward it and read -1.
            Assert.Equal(new[] { -1, 1, -1 }, new[] { 1, 2, 3 }.Select(net.GetFlow));
            Assert.Equal(new[] { "1,2,3", "1,2,4" }, oper.FlowPathAnalyse(true, mePathFlowType.emFlowWith).Select(p => string.Join(",", p.Nodes)));
            Assert.Equal(new[] { "3,2,1", "4,2,1" }, oper.FlowPathAnalyse(true, mePathFlowType.emFlowAgainst).Select(p => string.Join(",", p.Nodes)));
        }

        [Fact]
        public void LocatAnalyse_CentreServingMostStops()
        {
            mcStopLocateInfos found = Oper().LocatAnalyse(1, 2, new mcLongList { 4, 1 }, new mcLongList { 2, 3, 5, 6 });
            mcNetPart centre = Assert.Single(found);
            // Centre 1 reaches stops 2, 3 and 5 at a cost of at most 2. Stop 6 is excluded here,
            // and it costs 3 from centre 1.
            Assert.Equal(1, centre.Center);
            Assert.Equal(new[] { 2, 3, 5 }, centre.Nodes);
            Assert.Equal(new[] { 1, 2, 6 }, centre.Edges);
            Assert.Equal(3, centre.Weight);
        }

        [Fact]
        public void LoopAnalyse_LoopsInRect()
        {
            mcLoopSpaceInfos loops = Oper().LoopAnalyse(new mcRect { xmin = -1, ymin = -1, xmax = 11, ymax = 11 });
            mcNetPart loop = Assert.Single(loops);
            // Of the nodes, only 1, 2, 4 and 5 lie in the rectangle. Their loop costs 1+5+1+1 = 8.
            Assert.Equal(new[] { 1, 2, 4, 5 }, loop.Nodes.OrderBy(n => n));
            Assert.Equal(new[] { 1, 3, 4, 6 }, loop.Edges.OrderBy(e => e));
            Assert.Equal(8, loop.Weight);
        }

        [Fact]
        public void ResAllocAnalyse_NearestCentreWithinLimit()
        {
            mcAllocInfo alloc = new mcAllocInfo { new mcNetPart { Center = 1, Limit = 1 }, new mcNetPart { Center = 4, Limit = 10 } };
            Assert.Equal(1, Oper().ResAllocAnalyse(ref alloc));
            // Centre 1, limited to 1, takes only node 2 over edge 1. The rest goes to centre 4,
            // whose edges 2, 4 and 5 cost 1 each, for a total of 3.
            Assert.Equal(new[] { 1, 2 }, alloc[0].Nodes);
            Assert.Equal(new[] { 3, 4, 5, 6 }, alloc[1].Nodes);
            Assert.Equal(new[] { 2, 4, 5 }, alloc[1].Edges);
            Assert.Equal(3, alloc[1].Weight);
        }
    }
}
