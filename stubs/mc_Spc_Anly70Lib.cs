// Stand-in for the engine's mc_Spc_Anly70Lib COM interop library (spatial analysis), which can't
// be had here: buffer, overlay and clip done with NetTopologySuite.
using System;
using System.Collections.Generic;
using System.Linq;
using mc_basObj7Lib;
using mc_basXcls7Lib;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Utilities;
using NetTopologySuite.LinearReferencing;
using NetTopologySuite.Operation.Polygonize;
using NetTopologySuite.Operation.Buffer;
using NetTopologySuite.Operation.Union;

namespace mc_Spc_Anly70Lib
{
    public enum meBufferType { mceBufCast = 0 }

    /// <summary>1 left, 2 right, 3 both sides.</summary>
    public enum meBufSideType { mceBLeftRight = 3 }

    /// <summary>0 flat, 1 round.</summary>
    public enum meBufJointType { mceBufRing = 1 }

    public enum meOverlayType { emOverlayUpdate = 0, emOverlayIdentity = 1, emOverlayErase = 2, emOverlayCut = 3, emOverlaySplit = 4 }

    public enum meGSQLOper { emGSQLIntersect = 0, emGSQLContain = 1, emGSQLWithin = 2, emGSQLDisjoint = 3 }

    /// <summary>Buffers each feature into a region of dest with the source values.</summary>
    public class mcTopoBuffer2
    {
        // Kept only: BufTipDlg, BufMethod, TraceRadius, bShowProgressBar.
        public bool bShowProgressBar;
        public short BufTipDlg;
        public meBufferType BufMethod;
        public meBufSideType SideType;
        public meBufJointType KnobFlg;
        public double TraceRadius;
        private double m_Left, m_Right;

        /// <summary>A right radius below 0 is the left one.</summary>
        public int SetBufRadius(double left, double right)
        {
            m_Left = left;
            m_Right = right < 0 ? left : right;
            return 1;
        }

        /// <summary>Buffers the listed features, or every feature when ids is null.</summary>
        public int ConstantBufRadius(mcSFeatureCls src, mcSFeatureCls dest, mcObjectIDs ids)
        {
            BufferParameters param = new BufferParameters();
            if (KnobFlg == 0)
            {
                param.EndCapStyle = EndCapStyle.Flat;
                param.JoinStyle = JoinStyle.Bevel;
            }
            foreach (int id in src.Ids(ids))
            {
                Geometry geom = src.GetGeometry(id);
                if (SideType == meBufSideType.mceBLeftRight && m_Left == m_Right)
                {
                    dest.Put(geom.Buffer(m_Left, param), src, id);
                    continue;
                }
                // One side at a time: NTS puts a positive distance on the left, a negative on the right.
                param.IsSingleSided = true;
                List<Geometry> sides = new List<Geometry>();
                if (((int)SideType & 1) != 0) sides.Add(geom.Buffer(m_Left, param));
                if (((int)SideType & 2) != 0) sides.Add(geom.Buffer(-m_Right, param));
                dest.Put(UnaryUnionOp.Union(sides), src, id);
            }
            return 1;
        }

        /// <summary>Buffers the listed features with the radii already set.</summary>
        public int VariousBufRadius(mcSFeatureCls src, mcSFeatureCls dest, mcObjectIDs ids)
        {
            return ConstantBufRadius(src, dest, ids);
        }
    }

    /// <summary>Overlay and clip options, kept on the object.</summary>
    public class mcOverlayOption
    {
        public short AttOpr, LabelPnt, CleanNode, ValidReg, GrhOpr;
    }

    public class mcOverlayOptionClass : mcOverlayOption { }

    /// <summary>The members that DataCheck calls.</summary>
    public interface ISpatialAnalysis2
    {
        int ClipArc(mcSFeatureCls sFCls, mcObjectIDs searchIDs, mcObjectIDs resultIDs, mcObjectIDs shareIDs);
        int CombineLabelCls(mcSFeatureCls srcLabelSFCls, mcSFeatureCls destRegSFCls, short delNoLabelReg, mcObjectIDs partRegIDs);
        int CreateLabelCls(mcSFeatureCls srcRegSFCls, mcSFeatureCls destPntSFCls, mcObjectIDs partRegIDs);
        int CrossCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls);
        int CrossCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs);
        int DangleLineCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls);
        int DangleLineCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs);
        int GetNode(mcSFeatureCls srcSFCls, mcSFeatureCls destSFCls);
        int LinOverRegCheck(mcSFeatureCls srcSFCls0, mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls);
        int LinOverRegCheck2(mcSFeatureCls srcSFCls0, mcSFeatureCls srcSFCls, mcObjectIDs resultIDs);
        int OverlapCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls);
        int OverlapCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs);
        int PntOverlapCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls);
        int PntOverlapCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs);
        int ReBuildReg(mcSFeatureCls srcSFCls, mcSFeatureCls destSFCls, bool bCreateLabelDot, bool bUnitReg,
            bool bUnitByAtt, string FieldName, bool bUnitLabelDot, short delNodLabelReg);
        int RegOverlapRegCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls);
        int RegOverlapRegCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs);
        int RegOverlapRegCheckEx(mcSFeatureCls srcSFCls0, mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls);
        int RegOverlapRegCheckEx2(mcSFeatureCls srcSFCls0, mcSFeatureCls srcSFCls, mcObjectIDs resultIDs);
        int SearchSubReg(mcSFeatureCls srcSFCls, mcObjectIDs srcRegIDs);
        int SelfCloseCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls);
        int SelfCloseCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs);
        int SelfCrossCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls);
        int SelfCrossCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs);
        int SelfCrossClip(mcSFeatureCls sFCls, mcObjectIDs toClipIDs);
        int SpaGeoSql(mcSFeatureCls srcSFCls0, mcSFeatureCls srcSFCls, mcSFeatureCls destSFCls, meGSQLOper opType, short flag);
        int SpliteRegion(mcSFeatureCls srcRegSFCls, mcObjectIDs srcRegIDs, IGeoLine spliteLin, mcObjectIDs resultRegIDs);
        int SRegToSLin(mcSFeatureCls srcRegSFCls, mcSFeatureCls destLinSFCls);
        int TopoRegion(mcSFeatureCls srcLinSFCls, mcObjectIDs srcLinIDs, mcSFeatureCls destRegSFCls, mcObjectIDs resultRegIDs);
        int UnionRegion(mcSFeatureCls srcSFCls, mcObjectIDs unionRegIDs, mcObjectIDs resultRegIDs);
    }

    public class mcSpatialAnalysis2 : ISpatialAnalysis2
    {
        // Kept only.
        public bool bShowProgressBar;
        public double Tolerance;

        public int OverLay(mcSFeatureCls srcCls0, mcSFeatureCls srcCls, mcSFeatureCls destCls, meOverlayType type, mcOverlayOption option)
        {
            return Overlay(srcCls0, srcCls.Ids(null).Select(id => srcCls.GetGeometry(id)).ToList(), srcCls, destCls, type);
        }

        public int Clip(mcSFeatureCls srcCls0, mcSFeatureCls regCls, mcSFeatureCls destCls, meOverlayType type, mcOverlayOption option)
        {
            return OverLay(srcCls0, regCls, destCls, type, option);
        }

        public int Clip2(mcSFeatureCls srcCls, mcGeoPolygons polygons, mcSFeatureCls destCls, meOverlayType type, mcOverlayOption option)
        {
            return Overlay(srcCls, PolygonExtracter.GetPolygons(polygons.Geometry).ToList(), null, destCls, type);
        }

        /// <summary>
        /// The one rule of OverLay, Clip and Clip2, each part with A's values: Cut keeps A inside B,
        /// Erase A outside B, Identity A's parts inside each B and outside all B, Split the parts
        /// inside each B, Update A outside B plus B's own features (with the values of bCls's
        /// feature, when B comes from a class).
        /// </summary>
        private int Overlay(mcSFeatureCls a, List<Geometry> b, mcSFeatureCls bCls, mcSFeatureCls dest, meOverlayType type)
        {
            Geometry all = UnaryUnionOp.Union(b) ?? GeometryCollection.Empty;
            foreach (int id in a.Ids(null))
            {
                Geometry geom = a.GetGeometry(id);
                if (type == meOverlayType.emOverlayCut)
                    dest.Put(geom.Intersection(all), a, id);
                if (type == meOverlayType.emOverlayIdentity || type == meOverlayType.emOverlaySplit)
                    foreach (Geometry part in b) dest.Put(geom.Intersection(part), a, id);
                if (type == meOverlayType.emOverlayErase || type == meOverlayType.emOverlayIdentity || type == meOverlayType.emOverlayUpdate)
                    dest.Put(geom.Difference(all), a, id);
            }
            if (type == meOverlayType.emOverlayUpdate)
            {
                List<int> bIDs = bCls == null ? null : bCls.Ids(null);
                for (int i = 0; i < b.Count; i++) dest.Put(b[i], bCls, bIDs == null ? 0 : bIDs[i]);
            }
            return 1;
        }

        // DataCheck's members. Each works over the features of the class given (or the listed
        // IDs, all of them when the list is empty), copies what it finds into the result class
        // or puts the IDs into the result list, and returns 1.

        /// <summary>The ends of each line of geom.</summary>
        private static IEnumerable<Point> Ends(Geometry geom)
        {
            return LineStringExtracter.GetLines(geom).Cast<LineString>().SelectMany(l => new[] { l.StartPoint, l.EndPoint });
        }

        /// <summary>Whether a feature of other, other than this one, is in the relation with this one.</summary>
        private static bool AnyOther(mcSFeatureCls cls, int id, mcSFeatureCls other, Func<Geometry, Geometry, bool> relation)
        {
            Geometry geom = cls.GetGeometry(id);
            return other.Ids(null).Any(o => (o != id || other.m_Data != cls.m_Data) && relation(geom, other.GetGeometry(o)));
        }

        /// <summary>The features of src that the rule finds, copied into dest, or their IDs into ids.</summary>
        private static int Found(mcSFeatureCls src, Func<int, bool> rule, mcSFeatureCls dest, mcObjectIDs ids)
        {
            foreach (int id in src.Ids(null).Where(rule))
            {
                if (dest != null) dest.Put(src.GetGeometry(id), src, id);
                else ids.Add(id);
            }
            return 1;
        }

        private static bool Crosses(mcSFeatureCls cls, int id)
        {
            return AnyOther(cls, id, cls, (a, b) => PointExtracter.GetPoints(a.Intersection(b))
                .Any(p => !(Ends(a).Any(p.EqualsExact) && Ends(b).Any(p.EqualsExact))));
        }

        private static bool Dangles(mcSFeatureCls cls, int id)
        {
            return Ends(cls.GetGeometry(id)).Any(end => !cls.Ids(null).Any(o => o != id && cls.GetGeometry(o).Intersects(end)));
        }

        private static bool SharesStretch(mcSFeatureCls cls, int id)
        {
            return AnyOther(cls, id, cls, (a, b) => a.Relate(b, "1********"));
        }

        private static bool SameSpot(mcSFeatureCls cls, int id)
        {
            return AnyOther(cls, id, cls, (a, b) => a.EqualsTopologically(b));
        }

        private static bool SelfCloses(mcSFeatureCls cls, int id)
        {
            return LineStringExtracter.GetLines(cls.GetGeometry(id)).Cast<LineString>().Any(l => l.IsClosed);
        }

        private static bool SelfCrosses(mcSFeatureCls cls, int id)
        {
            return !cls.GetGeometry(id).IsSimple;
        }

        /// <summary>Interiors that meet in an area.</summary>
        private static bool Overlaps(Geometry a, Geometry b)
        {
            return a.Relate(b, "2********");
        }

        /// <summary>A line's interior that runs through a region's interior.</summary>
        private static bool RunsThrough(Geometry a, Geometry b)
        {
            return a.Relate(b, "1********");
        }

        public int CrossCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { return Found(srcSFCls, id => Crosses(srcSFCls, id), resultSFCls, null); }
        public int CrossCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { return Found(srcSFCls, id => Crosses(srcSFCls, id), null, resultIDs); }
        public int DangleLineCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { return Found(srcSFCls, id => Dangles(srcSFCls, id), resultSFCls, null); }
        public int DangleLineCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { return Found(srcSFCls, id => Dangles(srcSFCls, id), null, resultIDs); }
        public int OverlapCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { return Found(srcSFCls, id => SharesStretch(srcSFCls, id), resultSFCls, null); }
        public int OverlapCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { return Found(srcSFCls, id => SharesStretch(srcSFCls, id), null, resultIDs); }
        public int PntOverlapCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { return Found(srcSFCls, id => SameSpot(srcSFCls, id), resultSFCls, null); }
        public int PntOverlapCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { return Found(srcSFCls, id => SameSpot(srcSFCls, id), null, resultIDs); }
        public int SelfCloseCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { return Found(srcSFCls, id => SelfCloses(srcSFCls, id), resultSFCls, null); }
        public int SelfCloseCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { return Found(srcSFCls, id => SelfCloses(srcSFCls, id), null, resultIDs); }
        public int SelfCrossCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { return Found(srcSFCls, id => SelfCrosses(srcSFCls, id), resultSFCls, null); }
        public int SelfCrossCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { return Found(srcSFCls, id => SelfCrosses(srcSFCls, id), null, resultIDs); }
        public int RegOverlapRegCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { return RegOverlapRegCheckEx(srcSFCls, srcSFCls, resultSFCls); }
        public int RegOverlapRegCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { return RegOverlapRegCheckEx2(srcSFCls, srcSFCls, resultIDs); }
        public int RegOverlapRegCheckEx(mcSFeatureCls srcSFCls0, mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { return Found(srcSFCls0, id => AnyOther(srcSFCls0, id, srcSFCls, Overlaps), resultSFCls, null); }
        public int RegOverlapRegCheckEx2(mcSFeatureCls srcSFCls0, mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { return Found(srcSFCls0, id => AnyOther(srcSFCls0, id, srcSFCls, Overlaps), null, resultIDs); }
        public int LinOverRegCheck(mcSFeatureCls srcSFCls0, mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { return Found(srcSFCls0, id => AnyOther(srcSFCls0, id, srcSFCls, RunsThrough), resultSFCls, null); }
        public int LinOverRegCheck2(mcSFeatureCls srcSFCls0, mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { return Found(srcSFCls0, id => AnyOther(srcSFCls0, id, srcSFCls, RunsThrough), null, resultIDs); }
        public int SearchSubReg(mcSFeatureCls srcSFCls, mcObjectIDs srcRegIDs) { return Found(srcSFCls, id => AnyOther(srcSFCls, id, srcSFCls, (a, b) => a.Contains(b)), null, srcRegIDs); }

        /// <summary>Features of the first class in the relation with a feature of the second (with none, for disjoint).</summary>
        public int SpaGeoSql(mcSFeatureCls srcSFCls0, mcSFeatureCls srcSFCls, mcSFeatureCls destSFCls, meGSQLOper opType, short flag)
        {
            Func<Geometry, Geometry, bool> relation = opType == meGSQLOper.emGSQLContain ? (a, b) => a.Contains(b)
                : opType == meGSQLOper.emGSQLWithin ? (Func<Geometry, Geometry, bool>)((a, b) => a.Within(b)) : (a, b) => a.Intersects(b);
            bool disjoint = opType == meGSQLOper.emGSQLDisjoint;
            return Found(srcSFCls0, id => AnyOther(srcSFCls0, id, srcSFCls, relation) != disjoint, destSFCls, null);
        }

        public int GetNode(mcSFeatureCls srcSFCls, mcSFeatureCls destSFCls)
        {
            List<Point> nodes = new List<Point>();
            foreach (Point end in srcSFCls.Ids(null).SelectMany(id => Ends(srcSFCls.GetGeometry(id))))
                if (!nodes.Any(end.EqualsExact)) nodes.Add(end);
            foreach (Point node in nodes) destSFCls.Put(node, null, 0);
            return 1;
        }

        public int SRegToSLin(mcSFeatureCls srcRegSFCls, mcSFeatureCls destLinSFCls)
        {
            foreach (int id in srcRegSFCls.Ids(null)) destLinSFCls.Put(srcRegSFCls.GetGeometry(id).Boundary, srcRegSFCls, id);
            return 1;
        }

        /// <summary>The regions that the lines, noded where they cross, close.</summary>
        private static ICollection<Geometry> Polygonize(IEnumerable<Geometry> lines)
        {
            Polygonizer polygonizer = new Polygonizer();
            polygonizer.Add(UnaryUnionOp.Union(lines.ToList()));
            return polygonizer.GetPolygons();
        }

        public int TopoRegion(mcSFeatureCls srcLinSFCls, mcObjectIDs srcLinIDs, mcSFeatureCls destRegSFCls, mcObjectIDs resultRegIDs)
        {
            foreach (Geometry region in Polygonize(srcLinSFCls.Ids(srcLinIDs).Select(srcLinSFCls.GetGeometry)))
                resultRegIDs.Add(destRegSFCls.Put(region, null, 0));
            return 1;
        }

        /// <summary>The regions of all the lines; the flags are kept only.</summary>
        public int ReBuildReg(mcSFeatureCls srcSFCls, mcSFeatureCls destSFCls, bool bCreateLabelDot, bool bUnitReg,
            bool bUnitByAtt, string FieldName, bool bUnitLabelDot, short delNodLabelReg)
        {
            return TopoRegion(srcSFCls, null, destSFCls, new mcObjectIDs());
        }

        public int CreateLabelCls(mcSFeatureCls srcRegSFCls, mcSFeatureCls destPntSFCls, mcObjectIDs partRegIDs)
        {
            foreach (int id in srcRegSFCls.Ids(partRegIDs)) destPntSFCls.Put(srcRegSFCls.GetGeometry(id).InteriorPoint, srcRegSFCls, id);
            return 1;
        }

        /// <summary>Each region takes the values of the label inside it, in the fields of the same name.</summary>
        public int CombineLabelCls(mcSFeatureCls srcLabelSFCls, mcSFeatureCls destRegSFCls, short delNoLabelReg, mcObjectIDs partRegIDs)
        {
            foreach (int id in destRegSFCls.Ids(partRegIDs))
            {
                int label = srcLabelSFCls.Ids(null).FirstOrDefault(l => destRegSFCls.GetGeometry(id).Contains(srcLabelSFCls.GetGeometry(l)));
                if (label == 0 && delNoLabelReg != 0) destRegSFCls.Delete(id);
                if (label == 0) continue;
                mcFields fields = destRegSFCls.m_Data.Fields;
                foreach (string field in srcLabelSFCls.m_Data.Fields.Where(fields.Contains))
                    destRegSFCls.m_Data.Values[id][fields.IndexOf(field)] = srcLabelSFCls.GetValue(label, field);
            }
            return 1;
        }

        /// <summary>Puts the parts in place of the feature, with its values, and their IDs into ids.</summary>
        private static void Replace(mcSFeatureCls cls, int id, IEnumerable<Geometry> parts, mcObjectIDs ids)
        {
            foreach (Geometry part in parts) ids.Add(cls.Put(part, cls, id));
            cls.Delete(id);
        }

        public int UnionRegion(mcSFeatureCls srcSFCls, mcObjectIDs unionRegIDs, mcObjectIDs resultRegIDs)
        {
            List<int> ids = srcSFCls.Ids(unionRegIDs);
            Geometry union = UnaryUnionOp.Union(ids.Select(srcSFCls.GetGeometry).ToList());
            foreach (int id in ids.Skip(1)) srcSFCls.Delete(id);
            Replace(srcSFCls, ids[0], new[] { union }, resultRegIDs);
            return 1;
        }

        public int SpliteRegion(mcSFeatureCls srcRegSFCls, mcObjectIDs srcRegIDs, IGeoLine spliteLin, mcObjectIDs resultRegIDs)
        {
            mcGeoLine line = spliteLin as mcGeoLine;
            if (line == null) return 0;
            foreach (int id in srcRegSFCls.Ids(srcRegIDs))
            {
                Geometry region = srcRegSFCls.GetGeometry(id);
                List<Geometry> parts = Polygonize(new[] { region.Boundary, line.Geometry }).Where(p => region.Contains(p.InteriorPoint)).ToList();
                if (parts.Count > 1) Replace(srcRegSFCls, id, parts, resultRegIDs);
            }
            return 1;
        }

        /// <summary>The pieces of a line cut at the points given.</summary>
        private static List<Geometry> Split(Geometry line, IEnumerable<Coordinate> at)
        {
            LengthIndexedLine indexed = new LengthIndexedLine(line);
            List<double> cuts = at.Select(indexed.Project).Where(i => i > indexed.StartIndex && i < indexed.EndIndex).Distinct().OrderBy(i => i).ToList();
            cuts.Insert(0, indexed.StartIndex);
            cuts.Add(indexed.EndIndex);
            return cuts.Skip(1).Select((end, i) => indexed.ExtractLine(cuts[i], end)).ToList();
        }

        /// <summary>
        /// The searched lines broken where they cross another line of the class, their pieces' IDs
        /// into resultIDs; the other lines broken there too, their pieces' IDs into shareIDs.
        /// </summary>
        public int ClipArc(mcSFeatureCls sFCls, mcObjectIDs searchIDs, mcObjectIDs resultIDs, mcObjectIDs shareIDs)
        {
            List<int> search = sFCls.Ids(searchIDs), all = sFCls.Ids(null);
            Dictionary<int, List<Coordinate>> cuts = all.ToDictionary(id => id, id => new List<Coordinate>());
            foreach (int id in search)
                foreach (int other in all.Where(o => o != id))
                    foreach (Geometry point in PointExtracter.GetPoints(sFCls.GetGeometry(id).Intersection(sFCls.GetGeometry(other))))
                    {
                        cuts[id].Add(point.Coordinate);
                        cuts[other].Add(point.Coordinate);
                    }
            foreach (int id in all)
            {
                List<Geometry> pieces = Split(sFCls.GetGeometry(id), cuts[id]);
                if (pieces.Count > 1) Replace(sFCls, id, pieces, search.Contains(id) ? resultIDs : shareIDs);
            }
            return 1;
        }

        /// <summary>The listed lines that cross themselves broken where they do; the pieces take their place.</summary>
        public int SelfCrossClip(mcSFeatureCls sFCls, mcObjectIDs toClipIDs)
        {
            foreach (int id in sFCls.Ids(toClipIDs).Where(id => SelfCrosses(sFCls, id)))
                Replace(sFCls, id, LineStringExtracter.GetLines(sFCls.GetGeometry(id).Union()), new mcObjectIDs());
            return 1;
        }
    }

    public class mcSpatialAnalysis2Class : mcSpatialAnalysis2 { }
}
