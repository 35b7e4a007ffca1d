/*
 * Checks DataCheck's data checks, topology building and region and line edits on tiny hand-placed
 * geometries whose answers can be worked by hand. Most checks run in two forms through
 * AssertFinds: one writes the found features into a result class, the other fills an ID list, and
 * both must name the same features in the same order. The edit tests follow new feature IDs, which
 * keep counting up from a class's last ID, so deleted IDs do not come back.
 */
using System;
using System.Linq;
using mc_basObj7Lib;
using mc_basXcls7Lib;
using mc_Spc_Anly70Lib;
using Xunit;
using static MapGisSpcAnly.Tests.Helpers;

namespace MapGisSpcAnly.Tests
{
    public class DataCheckTests
    {
        /// <summary>
        /// Instance fields: xUnit builds a new test class object for each test, so each test gets
        /// its own NewDb result and DataCheck.
        /// </summary>
        readonly mcGDataBase gdb = NewDb();
        readonly DataCheck check = new DataCheck();

        static string Sq(double x0, double y0, double x1, double y1)
        {
            // Invariant formatting keeps '.' as the decimal mark whatever the culture, as WKT
            // needs; the ring closes back on its first corner, e.g. Sq(0, 0, 10, 10) is the square
            // of area 100.
            return FormattableString.Invariant($"POLYGON(({x0} {y0},{x1} {y0},{x1} {y1},{x0} {y1},{x0} {y0}))");
        }

        static string Names(mcSFeatureCls cls)
        {
            // NAME values in ascending ID order, because GetIDs lists the IDs in order.
            return string.Join(",", cls.GetIDs().Select(id => cls.GetValue(id, "NAME")));
        }

        /// <summary>Runs a check's class form and ID form over the same class; both must find the expected features.</summary>
        void AssertFinds(mcSFeatureCls src, Func<mcSFeatureCls, int> clsForm, Func<mcObjectIDs, int> idForm, params int[] expected)
        {
            // A new Guid in the name keeps result classes apart when one test calls this twice, as
            // Create refuses a name already taken in the database.
            mcSFeatureCls result = NewCls(gdb, "result" + Guid.NewGuid(), src.type);
            mcObjectIDs ids = new mcObjectIDs();
            Assert.Equal(1, clsForm(result));
            Assert.Equal(1, idForm(ids));
            // Order counts: the ID list must equal expected element by element.
            Assert.Equal(expected, ids);
            // The result class must hold copies that carry the found features' names in the same
            // order, e.g. expected 1, 2 needs "f1,f2".
            Assert.Equal(string.Join(",", expected.Select(id => "f" + id)), Names(result));
        }

        [Fact]
        public void CrossCheck_LinesCrossingAwayFromSharedEnd()
        {
            mcSFeatureCls lines = NewCls(gdb, "lines", Lin, "LINESTRING(0 0,10 10)", "LINESTRING(0 10,10 0)", "LINESTRING(10 10,20 10)");
            AssertFinds(lines, r => check.CrossCheck(lines, r), ids => check.CrossCheck2(lines, ids), 1, 2);
        }

        [Fact]
        public void DangleLineCheck_EndTouchingNoLine()
        {
            mcSFeatureCls lines = NewCls(gdb, "lines", Lin, "LINESTRING(0 0,10 0)", "LINESTRING(10 0,10 10)", "LINESTRING(10 10,0 0)", "LINESTRING(0 0,-5 0)");
            AssertFinds(lines, r => check.DangleLineCheck(lines, r), ids => check.DangleLineCheck2(lines, ids), 4);
        }

        [Fact]
        public void OverlapCheck_SharedStretch()
        {
            mcSFeatureCls lines = NewCls(gdb, "lines", Lin, "LINESTRING(0 0,10 0)", "LINESTRING(5 0,15 0)", "LINESTRING(10 0,10 5)");
            AssertFinds(lines, r => check.OverlapCheck(lines, r), ids => check.OverlapCheck2(lines, ids), 1, 2);
        }

        [Fact]
        public void PntOverlapCheck_SameSpot()
        {
            // Points 1 and 3 both sit at (1,1); point 2 is alone.
            mcSFeatureCls pnts = NewCls(gdb, "pnts", Pnt, "POINT(1 1)", "POINT(2 2)", "POINT(1 1)");
            AssertFinds(pnts, r => check.PntOverlapCheck(pnts, r), ids => check.PntOverlapCheck2(pnts, ids), 1, 3);
        }

        [Fact]
        public void SelfCloseCheck_EndsMeet()
        {
            mcSFeatureCls lines = NewCls(gdb, "lines", Lin, "LINESTRING(0 0,10 0)", "LINESTRING(0 0,10 0,10 10,0 0)");
            AssertFinds(lines, r => check.SelfCloseCheck(lines, r), ids => check.SelfCloseCheck2(lines, ids), 2);
        }

        [Fact]
        public void SelfCrossCheck_CrossesItself()
        {
            mcSFeatureCls lines = NewCls(gdb, "lines", Lin, "LINESTRING(0 0,10 10,10 0,0 10)", "LINESTRING(0 0,10 0,10 10,0 0)");
            AssertFinds(lines, r => check.SelfCrossCheck(lines, r), ids => check.SelfCrossCheck2(lines, ids), 1);
        }

        [Fact]
        public void RegOverlapRegCheck_WithinOneClassAndAcrossTwo()
        {
            // Squares 1 and 3 overlap in 5 to 10 on both axes; squares 2 and 4 share only the edge
            // x = 30, which must not count.
            mcSFeatureCls regs = NewCls(gdb, "regs", Reg, Sq(0, 0, 10, 10), Sq(20, 0, 30, 10), Sq(5, 5, 15, 15), Sq(30, 0, 40, 10));
            AssertFinds(regs, r => check.RegOverlapRegCheck(regs, r), ids => check.RegOverlapRegCheck2(regs, ids), 1, 3);
            mcSFeatureCls other = NewCls(gdb, "other", Reg, Sq(25, 5, 26, 6));
            // In the across-classes form the small square 25..26 × 5..6 lies in square 2 only, so
            // only feature 2 is found.
            AssertFinds(regs, r => check.RegOverlapRegCheckEx(regs, other, r), ids => check.RegOverlapRegCheckEx2(regs, other, ids), 2);
        }

        [Fact]
        public void LinOverRegCheck_LineThroughRegion()
        {
            mcSFeatureCls lines = NewCls(gdb, "lines", Lin, "LINESTRING(0 20,20 20)", "LINESTRING(-5 5,15 5)", "LINESTRING(0 0,10 0)");
            mcSFeatureCls regs = NewCls(gdb, "regs", Reg, Sq(0, 0, 10, 10));
            AssertFinds(lines, r => check.LinOverRegCheck(lines, regs, r), ids => check.LinOverRegCheck2(lines, regs, ids), 2);
        }

        [Fact]
        public void SearchSubReg_RegionHoldingAnother()
        {
            mcSFeatureCls regs = NewCls(gdb, "regs", Reg, Sq(2, 2, 4, 4), Sq(0, 0, 10, 10), Sq(20, 0, 30, 10));
            mcObjectIDs ids = new mcObjectIDs();
            Assert.Equal(1, check.SearchSubReg(regs, ids));
            // The square that holds another, feature 2, is the one reported, not the held square
            // 1.
            Assert.Equal(new[] { 2 }, ids);
        }

        [Fact]
        public void GetNode_LineEndsOnce()
        {
            mcSFeatureCls lines = NewCls(gdb, "lines", Lin, "LINESTRING(0 0,10 0)", "LINESTRING(10 0,10 10)");
            mcSFeatureCls nodes = NewCls(gdb, "nodes", Pnt);
            check.GetNode(lines, nodes);
            // (10,0), the end both lines share, must be written only once.
            Assert.Equal(new[] { "POINT (0 0)", "POINT (10 0)", "POINT (10 10)" }, nodes.GetIDs().Select(id => nodes.GetGeometry(id).AsText()));
        }

        [Fact]
        public void SRegToSLin_Boundaries()
        {
            mcSFeatureCls regs = NewCls(gdb, "regs", Reg, Sq(0, 0, 10, 10));
            mcSFeatureCls lines = NewCls(gdb, "lines", Lin);
            check.SRegToSLin(regs, lines);
            Assert.Equal("f1", Names(lines));
            // ID 1 is the first ID of a new empty class; the boundary of the 10 × 10 square is 4 ×
            // 10 = 40 long.
            Assert.Equal(40, lines.GetGeometry(1).Length);
        }

        [Fact]
        public void TopoRegionAndReBuildReg_RegionsFromLines()
        {
            // The first three lines ring a 20 × 10 rectangle and the fourth crosses it at x = 10,
            // splitting it into two faces of 10 × 10 = 100; the fourth line's ends past the
            // rectangle enclose nothing.
            mcSFeatureCls lines = NewCls(gdb, "lines", Lin, "LINESTRING(0 0,20 0)", "LINESTRING(20 0,20 10,0 10)", "LINESTRING(0 10,0 0)", "LINESTRING(10 -5,10 15)");
            mcSFeatureCls topo = NewCls(gdb, "topo", Reg), rebuilt = NewCls(gdb, "rebuilt", Reg);
            mcObjectIDs ids = new mcObjectIDs();
            check.TopoRegion(lines, new mcObjectIDs(), topo, ids);
            check.ReBuildReg(lines, rebuilt, false, false, false, "", false, 0);
            // TopoRegion reports the IDs of the regions it made, the first two of the new class,
            // and both forms must give the same two faces.
            Assert.Equal(new[] { 1, 2 }, ids);
            foreach (mcSFeatureCls result in new[] { topo, rebuilt })
                Assert.Equal(new[] { 100.0, 100.0 }, result.GetIDs().Select(id => result.GetGeometry(id).Area));
        }

        [Fact]
        public void CreateAndCombineLabelCls()
        {
            mcSFeatureCls regs = NewCls(gdb, "regs", Reg, Sq(0, 0, 10, 10), Sq(20, 0, 30, 10));
            mcSFeatureCls labels = NewCls(gdb, "labels", Pnt);
            // With an empty ID list both regions get a label, each named after its region.
            check.CreateLabelCls(regs, labels, new mcObjectIDs());
            Assert.Equal("f1,f2", Names(labels));
            Assert.True(regs.GetGeometry(2).Contains(labels.GetGeometry(2)));
            mcSFeatureCls targets = NewCls(gdb, "targets", Reg, Sq(20, 0, 30, 10), Sq(50, 0, 60, 10), Sq(0, 0, 10, 10));
            mcSFeatureCls kept = NewCls(gdb, "kept", Reg, Sq(50, 0, 60, 10));
            // With option 1 a target holding no label goes and the others take the name of the
            // label inside them: target 1 holds label f2 and target 3 holds f1, giving "f2,f1",
            // while target 2 at x 50 to 60 holds none.
            check.CombineLabelCls(labels, targets, 1, new mcObjectIDs());
            // With option 0 the region holding no label stays, keeping its own name f1.
            check.CombineLabelCls(labels, kept, 0, new mcObjectIDs());
            Assert.Equal("f2,f1", Names(targets));
            Assert.Equal("f1", Names(kept));
        }

        [Fact]
        public void UnionRegionAndSpliteRegion()
        {
            mcSFeatureCls regs = NewCls(gdb, "regs", Reg, Sq(0, 0, 10, 10), Sq(10, 0, 20, 10), Sq(50, 0, 60, 10));
            mcObjectIDs united = new mcObjectIDs(), split = new mcObjectIDs();
            // Squares 1 and 2 share the edge x = 10 and unite into a 20 × 10 region of area 200
            // under ID 4, the class's next ID after 3; both inputs are removed and square 3 stays.
            check.UnionRegion(regs, new mcObjectIDs { 1, 2 }, united);
            Assert.Equal(new[] { 3, 4 }, regs.GetIDs());
            Assert.Equal(new[] { 4 }, united);
            Assert.Equal(200, regs.GetGeometry(4).Area, 6);
            // The line y = 5 crosses the whole union, cutting it into two 20 × 5 halves of 100
            // each with new IDs 5 and 6 and removing 4; both halves keep the union's NAME f1.
            check.SpliteRegion(regs, united, new mcGeoLine(Wkt("LINESTRING(-1 5,21 5)")), split);
            Assert.Equal(new[] { 3, 5, 6 }, regs.GetIDs());
            Assert.Equal(new[] { 5, 6 }, split);
            Assert.Equal("f1,f1", string.Join(",", split.Select(id => regs.GetValue(id, "NAME"))));
            Assert.All(split, id => Assert.Equal(100, regs.GetGeometry(id).Area, 6));
        }

        [Fact]
        public void ClipArcAndSelfCrossClip_BreakLines()
        {
            mcSFeatureCls lines = NewCls(gdb, "lines", Lin, "LINESTRING(0 0,10 10)", "LINESTRING(0 10,10 0)", "LINESTRING(20 0,30 10,30 0,20 10)");
            mcObjectIDs result = new mcObjectIDs(), share = new mcObjectIDs();
            check.ClipArc(lines, new mcObjectIDs { 1 }, result, share);
            Assert.Equal(new[] { 4, 5 }, result);
            Assert.Equal(new[] { 6, 7 }, share);
            Assert.Equal(new[] { "LINESTRING (0 0, 5 5)", "LINESTRING (5 5, 10 10)" }, result.Select(id => lines.GetGeometry(id).AsText()));
            check.SelfCrossClip(lines, new mcObjectIDs { 3 });
            Assert.Null(lines.GetGeometry(3));
            Assert.Equal(3, lines.GetIDs().Count(id => id > 7));
            Assert.Equal(10 + 2 * Math.Sqrt(200), lines.GetIDs().Where(id => id > 7).Sum(id => lines.GetGeometry(id).Length), 6);
        }

        [Theory]
        [InlineData(meGSQLOper.emGSQLIntersect, "f1,f3")]
        [InlineData(meGSQLOper.emGSQLContain, "f1")]
        [InlineData(meGSQLOper.emGSQLWithin, "f3")]
        [InlineData(meGSQLOper.emGSQLDisjoint, "f2")]
        public void SpaGeoSql_Relations(meGSQLOper op, string found)
        {
            // Against the square 1..5: square 1 (0..10) holds it, square 3 (1..2) lies inside it
            // and square 2 (20..30) is apart, so Intersect finds 1 and 3, Contain 1, Within 3 and
            // Disjoint 2.
            mcSFeatureCls regs = NewCls(gdb, "regs", Reg, Sq(0, 0, 10, 10), Sq(20, 0, 30, 10), Sq(1, 1, 2, 2));
            mcSFeatureCls other = NewCls(gdb, "other", Reg, Sq(1, 1, 5, 5));
            mcSFeatureCls result = NewCls(gdb, "result", Reg);
            Assert.Equal(1, check.SpaGeoSql(regs, other, result, op, 0));
            Assert.Equal(found, Names(result));
        }

        [Fact]
        public void RefusedArgument_GivesZeroAndLeavesClassesAlone()
        {
            // Each call below has a null or wrong-kind argument and must give 0 without changing
            // any class or list, which the last four asserts confirm.
            mcSFeatureCls lines = NewCls(gdb, "lines", Lin, "LINESTRING(0 0,10 10)", "LINESTRING(0 10,10 0)");
            mcSFeatureCls regs = NewCls(gdb, "regs", Reg, Sq(0, 0, 10, 10), Sq(10, 0, 20, 10));
            mcSFeatureCls result = NewCls(gdb, "result", Lin);
            mcObjectIDs ids = new mcObjectIDs();
            Assert.Equal(0, check.CrossCheck(null, result));
            Assert.Equal(0, check.CrossCheck2(lines, null));
            Assert.Equal(0, check.ClipArc(lines, new mcObjectIDs(), ids, null));
            Assert.Equal(0, check.UnionRegion(regs, new mcObjectIDs { 1, 2 }, null));
            Assert.Equal(0, check.SpliteRegion(regs, null, new mcGeoLine(Wkt("LINESTRING(-1 5,21 5)")), ids));
            Assert.Equal(0, check.SpaGeoSql(lines, regs, new OtherCls(), meGSQLOper.emGSQLIntersect, 0));
            Assert.Equal(0, check.CombineLabelCls(regs, regs, 1, null));
            Assert.Equal(new[] { 1, 2 }, lines.GetIDs());
            Assert.Equal(new[] { 1, 2 }, regs.GetIDs());
            Assert.Empty(result.GetIDs());
            Assert.Empty(ids);
        }
    }
}
