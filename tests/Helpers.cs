using System;
using System.Linq;
using mc_basObj7Lib;
using mc_basXcls7Lib;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace MapGisSpcAnly.Tests
{
    /// <summary>A non-feature vector class, which every wrapper must refuse.</summary>
    class OtherCls : IVectorCls
    {
        public int Create(string name, meGeomConstrainType type, meExtFieldsType ext, int dsID, mcFields fields) { return 1; }
        public int GetFields(ref mcFields fields) { return 1; }
    }

    /// <summary>A database of its own for each test, and classes filled from WKT.</summary>
    static class Helpers
    {
        public const meGeomConstrainType Pnt = meGeomConstrainType.emGeomPnt;
        public const meGeomConstrainType Lin = meGeomConstrainType.emGeomLine;
        public const meGeomConstrainType Reg = meGeomConstrainType.emGeomReg;

        public static Geometry Wkt(string wkt)
        {
            return new WKTReader().Read(wkt);
        }

        public static mcGDataBase NewDb()
        {
            mcGDataBase gdb = new mcGDataBase();
            gdb.OpenByURL("gdb://T" + Guid.NewGuid().ToString("N"));
            return gdb;
        }

        /// <summary>A class with one field, NAME, holding "f1", "f2", ... for the features in order.</summary>
        public static mcSFeatureCls NewCls(IGDataBase gdb, string name, meGeomConstrainType type, params string[] wkts)
        {
            mcSFeatureCls cls = (mcSFeatureCls)gdb.get_XClass(meXClsType.emXClsVector);
            cls.Create(name, type, 0, 0, new mcFields { "NAME" });
            for (int i = 0; i < wkts.Length; i++) cls.Append(Wkt(wkts[i]), "f" + (i + 1));
            return cls;
        }

        public static double Area(mcSFeatureCls cls)
        {
            return cls.GetIDs().Sum(id => cls.GetGeometry(id).Area);
        }
    }
}
