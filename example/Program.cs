// A caller of the library: a database with a few features, then a buffer, a clip, an overlay, a topology check
// and a path over a small network.
using System;
using mc_basNCls7Lib;
using mc_basObj7Lib;
using mc_basXcls7Lib;
using mc_Spc_Anly70Lib;
using MapGisSpcAnly;
using NetTopologySuite.IO;

class Program
{
    /// <summary>
    /// Makes a vector class in gdb with one NAME field and appends one feature per WKT string,
    /// which NetTopologySuite's WKTReader parses. Each feature's NAME is the class name followed by
    /// the number of IDs the class held just before that append.
    /// </summary>
    static mcSFeatureCls NewCls(IGDataBase gdb, string name, meGeomConstrainType type, params string[] wkts)
    {
        mcSFeatureCls cls = (mcSFeatureCls)gdb.get_XClass(meXClsType.emXClsVector);
        cls.Create(name, type, meExtFieldsType.meNoExtFields, 0, new mcFields { "NAME" });
        foreach (string wkt in wkts) cls.Append(new WKTReader().Read(wkt), name + cls.GetIDs().Count);
        return cls;
    }

    /// <summary>
    /// Prints the class URL and type, then one line per feature ID with its NAME and the area and
    /// length of its geometry. The "0.##" format keeps at most two decimals and drops trailing
    /// zeros, so 100 prints as 100 and 3.14159 as 3.14.
    /// </summary>
    static void Print(mcSFeatureCls cls)
    {
        Console.WriteLine(cls.url + " (" + cls.type + ")");
        foreach (int id in cls.GetIDs())
            Console.WriteLine("  " + id + " " + cls.GetValue(id, "NAME") + " area " + cls.GetGeometry(id).Area.ToString("0.##")
                + " length " + cls.GetGeometry(id).Length.ToString("0.##"));
    }

    static void Main()
    {
        mcGDataBase gdb = new mcGDataBase();
        gdb.OpenByURL("gdb://Sample");
        // The two roads cross at (5, 5). One runs along y = 5 from x 0 to 20, the other along x =
        // 5 from y -5 to 15. Both pass through the 10 by 10 parcel square, each with 10 of its 20
        // units of length inside it.
        mcSFeatureCls roads = NewCls(gdb, "roads", meGeomConstrainType.emGeomLine, "LINESTRING(0 5,20 5)", "LINESTRING(5 -5,5 15)");
        mcSFeatureCls parcel = NewCls(gdb, "parcel", meGeomConstrainType.emGeomReg, "POLYGON((0 0,10 0,10 10,0 10,0 0))");

        AnlyBuffer buffer = new AnlyBuffer();
        buffer.SetBufferOption(0, 0, 3, 0, 0, false);
        Print(buffer.ConstantBufRadius(roads, gdb, "roadBuffer", 1));

        Print(new AnlyClip().Clip(roads, parcel, gdb, "roadsInParcel", meOverlayType.emOverlayCut));

        // The zone square spans 5 to 15 on both axes, so it overlaps the parcel only in the 5 by 5
        // corner from (5, 5) to (10, 10), an area of 25 of the parcel's 100.
        Print(new AnlyOverlay().OverLay(parcel, NewCls(gdb, "zone", meGeomConstrainType.emGeomReg, "POLYGON((5 5,15 5,15 15,5 15,5 5))"),
            gdb, "parcelByZone", meOverlayType.emOverlayIdentity));

        mcObjectIDs crossing = new mcObjectIDs();
        new DataCheck().CrossCheck2(roads, crossing);
        // The IDs are joined with commas, so an empty list prints nothing after the colon.
        Console.WriteLine("roads that cross another: " + string.Join(", ", crossing));

        mcNetCls net = new mcNetCls();
        // The values AddNode returns serve as the node IDs for the edges and flags below. With
        // these weights the route from a to c through b (4 + 3 = 7) is lighter than the direct
        // edge from a to c (9).
        int a = net.AddNode(0, 0), b = net.AddNode(10, 0), c = net.AddNode(10, 10);
        net.AddEdge(a, b, 4);
        net.AddEdge(b, c, 3);
        net.AddEdge(a, c, 9);
        NetClsAnlyOper network = new NetClsAnlyOper();
        network.SetNetCls(net);
        // The flag list holds the start node a and the end node c.
        network.SetNetFlagList(new mcNetFlagList { a, c });
        mcNetPart path = network.PathAnalyse(false, false)[0];
        Console.WriteLine("path through nodes " + string.Join(", ", path.Nodes) + ", weight " + path.Weight);
    }
}
