// Stand-in for the engine's mc_basObj7Lib COM interop library (basic objects), which can't be
// had here: the enums, ID lists, field lists and geometries that src/ uses.
using System.Collections.Generic;
using NetTopologySuite.Geometries;

namespace mc_basObj7Lib
{
    public enum meGeomConstrainType { emGeomPnt = 1, emGeomLine = 2, emGeomReg = 3, mceGeo_Region = emGeomReg }

    public enum meXClsType { emXClsVector = 1, mcePureVectorCls = emXClsVector }

    public enum meExtFieldsType { meNoExtFields = 0 }

    /// <summary>Field names of a feature class, in order.</summary>
    public class mcFields : List<string> { }

    public interface IObjectIDs { }

    /// <summary>Feature IDs.</summary>
    public class mcObjectIDs : List<int>, IObjectIDs { }

    /// <summary>Node or edge IDs of a network.</summary>
    public class mcLongList : List<int> { }

    public interface IGeoPolygons { }

    /// <summary>Polygons given to a clip; caller's: built from an NTS geometry.</summary>
    public class mcGeoPolygons : IGeoPolygons
    {
        public readonly Geometry Geometry;
        public mcGeoPolygons(Geometry geometry) { Geometry = geometry; }
    }

    public interface IGeoLine { }

    /// <summary>A line given to a region edit; caller's: built from an NTS geometry.</summary>
    public class mcGeoLine : IGeoLine
    {
        public readonly Geometry Geometry;
        public mcGeoLine(Geometry geometry) { Geometry = geometry; }
    }

    public class mcRect
    {
        public double xmin, ymin, xmax, ymax;
    }
}
