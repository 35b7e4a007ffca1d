/*
 * Checks the buffer, clip and overlay analyses on small feature classes kept in the in-memory
 * geodatabase. Each test makes its own database with NewDb and its inputs with NewCls, then reads
 * back the result class's IDs, type, areas, lengths and NAME values. The ...ByURL forms are
 * checked by opening the URL they return with mcSFeatureCls.Open, which gives 1 only for a class
 * that was created. RefusedArguments fixes which bad inputs give null and which throw, and the
 * last test fixes that an out-of-range option call keeps the earlier setting.
 */
using System;
using mc_basObj7Lib;
using mc_basXcls7Lib;
using mc_Spc_Anly70Lib;
using Xunit;
using static MapGisSpcAnly.Tests.Helpers;

namespace MapGisSpcAnly.Tests
{
    public class AnlyTests
    {
        /// <summary>
        /// Square of side 10 at the origin, area 100, used both as region input and as clipper; the
        /// expected areas below are fractions of it.
        /// </summary>
        const string Square = "POLYGON((0 0,10 0,10 10,0 10,0 0))";

        [Fact]
        public void ConstantBufRadius_LeftSideFlat()
        {
            mcGDataBase gdb = NewDb();
            mcSFeatureCls line = NewCls(gdb, "line", Lin, "LINESTRING(0 0,10 0)");
            AnlyBuffer buffer = new AnlyBuffer();
            // With these options a radius-2 buffer of the 10-long line must cover 10 × 2 = 20, so
            // one side only and flat ends, since round ends or a second side would add area.
            buffer.SetBufferOption(0, 0, 1, 0, 0, false);
            mcSFeatureCls result = buffer.ConstantBufRadius(line, gdb, "buf", 2);
            int id = Assert.Single(result.GetIDs());
            Assert.Equal(Reg, result.type);
            Assert.Equal(20, result.GetGeometry(id).Area, 6);
            // MinY of 0 pins that one side to y ≥ 0, so the buffer spans y from 0 to 2.
            Assert.Equal(0, result.GetGeometry(id).EnvelopeInternal.MinY, 6);
            Assert.Equal("f1", result.GetValue(id, "NAME"));
        }

        [Fact]
        public void VariousBufRadius_ListedIDsOnly()
        {
            mcGDataBase gdb = NewDb();
            mcSFeatureCls pnts = NewCls(gdb, "pnt", Pnt, "POINT(0 0)", "POINT(5 5)");
            AnlyBuffer buffer = new AnlyBuffer();
            // Radius 1 is the only radius this test gives; the area of about π expected below is a
            // circle of that radius, checked to one decimal because a buffer only approximates a
            // circle.
            buffer.ConstantBufRadius(pnts, gdb, "first", 1);
            // Only ID 2 is listed, so one feature, the point at (5,5) named f2, is expected and
            // not both points.
            mcSFeatureCls result = buffer.VariousBufRadius(pnts, gdb, "buf", new mcObjectIDs { 2 });
            int id = Assert.Single(result.GetIDs());
            Assert.Equal("f2", result.GetValue(id, "NAME"));
            Assert.Equal(Math.PI, result.GetGeometry(id).Area, 1);
        }

        [Fact]
        public void BufferByURL_ReturnsOpenableURL()
        {
            mcGDataBase gdb = NewDb();
            mcSFeatureCls pnts = NewCls(gdb, "pnt", Pnt, "POINT(0 0)");
            string url = new AnlyBuffer().BufferByURL(pnts.url, pnts.url.Split(new[] { "/sfcls/" }, 0)[0], "buf", 1);
            mcSFeatureCls result = new mcSFeatureCls();
            // Open gives 1 only when the URL names a class created in a database that exists.
            Assert.Equal(1, result.Open(url, 1));
            Assert.Equal(Math.PI, Area(result), 1);
        }

        [Fact]
        public void Clip_ByRegionClass_KeepsInside()
        {
            mcGDataBase gdb = NewDb();
            mcSFeatureCls line = NewCls(gdb, "line", Lin, "LINESTRING(-5 5,15 5)");
            mcSFeatureCls reg = NewCls(gdb, "reg", Reg, Square);
            AnlyClip clip = new AnlyClip();
            clip.SetTolerance(0.001);
            clip.SetClipOption(1, 0, 0, 0, 0, false);
            // The line runs from x = −5 to 15 at y = 5; cutting by the square keeps x 0 to 10, so
            // length 10 of 20, still as a line class.
            mcSFeatureCls result = clip.Clip(line, reg, gdb, "clip", meOverlayType.emOverlayCut);
            int id = Assert.Single(result.GetIDs());
            Assert.Equal(Lin, result.type);
            Assert.Equal(10, result.GetGeometry(id).Length, 6);
        }

        [Fact]
        public void Clip2_ByPolygons()
        {
            mcGDataBase gdb = NewDb();
            mcSFeatureCls reg = NewCls(gdb, "reg", Reg, Square);
            mcGeoPolygons polys = new mcGeoPolygons(Wkt("POLYGON((0 0,5 0,5 10,0 10,0 0))"));
            // Erasing the left half, x 0 to 5, from the square leaves 100 − 50 = 50.
            mcSFeatureCls result = new AnlyClip().Clip2(reg, polys, gdb, "clip", meOverlayType.emOverlayErase);
            Assert.Equal(50, Area(result), 6);
        }

        [Fact]
        public void ClipByURL_ReturnsOpenableURL()
        {
            mcGDataBase gdb = NewDb();
            mcSFeatureCls reg = NewCls(gdb, "reg", Reg, Square);
            mcSFeatureCls cut = NewCls(gdb, "cut", Reg, "POLYGON((5 5,15 5,15 15,5 15,5 5))");
            string gdbUrl = reg.url.Split(new[] { "/sfcls/" }, 0)[0];
            mcSFeatureCls result = new mcSFeatureCls();
            Assert.Equal(1, result.Open(new AnlyClip().ClipByURL(reg.url, cut.url, gdbUrl, "clip", meOverlayType.emOverlayCut), 1));
            // The two squares overlap in 5 to 10 on both axes, so the cut keeps 5 × 5 = 25.
            Assert.Equal(25, Area(result), 6);
        }

        // A: one square of 100; B: 50 of it, and 20 of it in a square of 40.
        [Theory]
        [InlineData(meOverlayType.emOverlayCut, 1, 70)]
        [InlineData(meOverlayType.emOverlayErase, 1, 30)]
        [InlineData(meOverlayType.emOverlayIdentity, 3, 100)]
        [InlineData(meOverlayType.emOverlaySplit, 2, 70)]
        [InlineData(meOverlayType.emOverlayUpdate, 3, 120)]
        public void OverLay_RegionPairs(meOverlayType type, int count, double area)
        {
            mcGDataBase gdb = NewDb();
            mcSFeatureCls a = NewCls(gdb, "a", Reg, Square);
            mcSFeatureCls b = NewCls(gdb, "b", Reg, "POLYGON((0 0,5 0,5 10,0 10,0 0))", "POLYGON((8 0,12 0,12 10,8 10,8 0))");
            AnlyOverlay overlay = new AnlyOverlay();
            overlay.SetTolerance(0.001);
            overlay.SetOverlayOption(0, 0, 0, 0, 0, false);
            // Cut keeps A inside B, 50 + 20 = 70; Erase keeps the rest, 100 − 70 = 30; Identity
            // splits A into 50, 20 and 30, three features making 100; Split gives one piece per B
            // feature, 50 and 20; Update puts B's two whole features, 50 and 40, beside A's
            // remaining 30, three features making 120.
            mcSFeatureCls result = overlay.OverLay(a, b, gdb, "result", type);
            Assert.Equal(count, result.GetIDs().Count);
            Assert.Equal(area, Area(result), 6);
        }

        [Fact]
        public void OverlayByURL_PointsInRegion()
        {
            mcGDataBase gdb = NewDb();
            mcSFeatureCls pnts = NewCls(gdb, "pnt", Pnt, "POINT(1 1)", "POINT(20 20)");
            mcSFeatureCls reg = NewCls(gdb, "reg", Reg, Square);
            string gdbUrl = pnts.url.Split(new[] { "/sfcls/" }, 0)[0];
            // Identity keeps both points, the one inside the square and the one outside it, and
            // the result stays a point class.
            string url = new AnlyOverlay().OverlayByURL(pnts.url, reg.url, gdbUrl, "result", meOverlayType.emOverlayIdentity);
            mcSFeatureCls result = new mcSFeatureCls();
            Assert.Equal(1, result.Open(url, 1));
            Assert.Equal(Pnt, result.type);
            Assert.Equal(2, result.GetIDs().Count);
        }

        [Fact]
        public void RefusedArguments()
        {
            mcGDataBase gdb = NewDb();
            mcSFeatureCls line = NewCls(gdb, "line", Lin, "LINESTRING(0 0,10 0)");
            mcSFeatureCls reg = NewCls(gdb, "reg", Reg, Square);
            AnlyBuffer buffer = new AnlyBuffer();
            AnlyClip clip = new AnlyClip();
            AnlyOverlay overlay = new AnlyOverlay();
            // a null or non-feature-class argument gives null
            Assert.Null(buffer.ConstantBufRadius(null, gdb, "x", 1));
            Assert.Null(buffer.VariousBufRadius(new OtherCls(), gdb, "x", new mcObjectIDs()));
            // The class here is a valid line class, so the null comes from the null ID list alone.
            Assert.Null(buffer.VariousBufRadius(line, gdb, "x", null));
            Assert.Null(clip.Clip(new OtherCls(), reg, gdb, "x", meOverlayType.emOverlayCut));
            Assert.Null(clip.Clip2(line, null, gdb, "x", meOverlayType.emOverlayCut));
            Assert.Null(overlay.OverLay(line, null, gdb, "x", meOverlayType.emOverlayCut));
            // the clipping class must be a region class
            Assert.Throws<ArgumentException>(() => clip.Clip(reg, line, gdb, "x", meOverlayType.emOverlayCut));
            // Assert.Throws matches the exact type, so the refusal must be an ArgumentException
            // itself and not a subclass.
            Assert.Throws<ArgumentException>(() => clip.ClipByURL(reg.url, line.url, "gdb://x", "x", meOverlayType.emOverlayCut));
            // a pair or type that CheckCanOverlay refuses
            Assert.Throws<Exception>(() => overlay.OverLay(line, line, gdb, "x", meOverlayType.emOverlayCut));
            // 8 is cast to meOverlayType; the test expects it refused even for a region pair.
            Assert.Throws<Exception>(() => overlay.OverLay(reg, reg, gdb, "x", (meOverlayType)8));
            Assert.Throws<Exception>(() => overlay.OverlayByURL(reg.url, line.url, "gdb://x", "x", meOverlayType.emOverlayCut));
            // a result class name already taken throws, but Clip2 gives null
            Assert.Throws<Exception>(() => buffer.ConstantBufRadius(line, gdb, "reg", 1));
            Assert.Throws<Exception>(() => clip.Clip(line, reg, gdb, "reg", meOverlayType.emOverlayCut));
            Assert.Throws<Exception>(() => overlay.OverLay(line, reg, gdb, "reg", meOverlayType.emOverlayCut));
            Assert.Null(clip.Clip2(line, new mcGeoPolygons(Wkt(Square)), gdb, "reg", meOverlayType.emOverlayCut));
            // a URL that does not open
            string gdbUrl = reg.url.Split(new[] { "/sfcls/" }, 0)[0];
            // The database opens but holds no class "none", so Open gives 0.
            Assert.Null(buffer.BufferByURL(gdbUrl + "/sfcls/none", gdbUrl, "x", 1));
            Assert.Null(buffer.BufferByURL(line.url, "gdb:/bad", "x", 1));
            // "none" contains no "/sfcls/", so it cannot name a class.
            Assert.Null(clip.ClipByURL(line.url, "none", gdbUrl, "x", meOverlayType.emOverlayCut));
            Assert.Null(overlay.OverlayByURL(line.url, reg.url, "bad", "x", meOverlayType.emOverlayCut));
        }

        [Fact]
        public void SetBufferOption_OutOfRangeKeepsEarlierSetting()
        {
            mcGDataBase gdb = NewDb();
            mcSFeatureCls line = NewCls(gdb, "line", Lin, "LINESTRING(0 0,10 0)");
            AnlyBuffer buffer = new AnlyBuffer();
            buffer.SetBufferOption(0, 0, 1, 0, 0, false);
            // The values in this call are expected to be out of range, so the buffer must stay the
            // one-sided flat one of area 20 set by the call above.
            buffer.SetBufferOption(2, 2, 9, 5, 0, false);
            mcSFeatureCls result = buffer.ConstantBufRadius(line, gdb, "buf", 2);
            Assert.Equal(20, Area(result), 6);
        }
    }
}
