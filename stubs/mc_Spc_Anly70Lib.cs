// Stand-in for the engine's mc_Spc_Anly70Lib COM interop library (spatial analysis), which can't
// be had here: buffer, overlay and clip done with NetTopologySuite.
using System;
using System.Collections.Generic;
using System.Linq;
using mc_basObj7Lib;
using mc_basXcls7Lib;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Utilities;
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

        public int ClipArc(mcSFeatureCls sFCls, mcObjectIDs searchIDs, mcObjectIDs resultIDs, mcObjectIDs shareIDs) { throw new NotImplementedException(); }
        public int CombineLabelCls(mcSFeatureCls srcLabelSFCls, mcSFeatureCls destRegSFCls, short delNoLabelReg, mcObjectIDs partRegIDs) { throw new NotImplementedException(); }
        public int CreateLabelCls(mcSFeatureCls srcRegSFCls, mcSFeatureCls destPntSFCls, mcObjectIDs partRegIDs) { throw new NotImplementedException(); }
        public int CrossCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { throw new NotImplementedException(); }
        public int CrossCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { throw new NotImplementedException(); }
        public int DangleLineCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { throw new NotImplementedException(); }
        public int DangleLineCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { throw new NotImplementedException(); }
        public int GetNode(mcSFeatureCls srcSFCls, mcSFeatureCls destSFCls) { throw new NotImplementedException(); }
        public int LinOverRegCheck(mcSFeatureCls srcSFCls0, mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { throw new NotImplementedException(); }
        public int LinOverRegCheck2(mcSFeatureCls srcSFCls0, mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { throw new NotImplementedException(); }
        public int OverlapCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { throw new NotImplementedException(); }
        public int OverlapCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { throw new NotImplementedException(); }
        public int PntOverlapCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { throw new NotImplementedException(); }
        public int PntOverlapCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { throw new NotImplementedException(); }
        public int ReBuildReg(mcSFeatureCls srcSFCls, mcSFeatureCls destSFCls, bool bCreateLabelDot, bool bUnitReg,
            bool bUnitByAtt, string FieldName, bool bUnitLabelDot, short delNodLabelReg) { throw new NotImplementedException(); }
        public int RegOverlapRegCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { throw new NotImplementedException(); }
        public int RegOverlapRegCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { throw new NotImplementedException(); }
        public int RegOverlapRegCheckEx(mcSFeatureCls srcSFCls0, mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { throw new NotImplementedException(); }
        public int RegOverlapRegCheckEx2(mcSFeatureCls srcSFCls0, mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { throw new NotImplementedException(); }
        public int SearchSubReg(mcSFeatureCls srcSFCls, mcObjectIDs srcRegIDs) { throw new NotImplementedException(); }
        public int SelfCloseCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { throw new NotImplementedException(); }
        public int SelfCloseCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { throw new NotImplementedException(); }
        public int SelfCrossCheck(mcSFeatureCls srcSFCls, mcSFeatureCls resultSFCls) { throw new NotImplementedException(); }
        public int SelfCrossCheck2(mcSFeatureCls srcSFCls, mcObjectIDs resultIDs) { throw new NotImplementedException(); }
        public int SelfCrossClip(mcSFeatureCls sFCls, mcObjectIDs toClipIDs) { throw new NotImplementedException(); }
        public int SpaGeoSql(mcSFeatureCls srcSFCls0, mcSFeatureCls srcSFCls, mcSFeatureCls destSFCls, meGSQLOper opType, short flag) { throw new NotImplementedException(); }
        public int SpliteRegion(mcSFeatureCls srcRegSFCls, mcObjectIDs srcRegIDs, IGeoLine spliteLin, mcObjectIDs resultRegIDs) { throw new NotImplementedException(); }
        public int SRegToSLin(mcSFeatureCls srcRegSFCls, mcSFeatureCls destLinSFCls) { throw new NotImplementedException(); }
        public int TopoRegion(mcSFeatureCls srcLinSFCls, mcObjectIDs srcLinIDs, mcSFeatureCls destRegSFCls, mcObjectIDs resultRegIDs) { throw new NotImplementedException(); }
        public int UnionRegion(mcSFeatureCls srcSFCls, mcObjectIDs unionRegIDs, mcObjectIDs resultRegIDs) { throw new NotImplementedException(); }
    }

    public class mcSpatialAnalysis2Class : mcSpatialAnalysis2 { }
}
