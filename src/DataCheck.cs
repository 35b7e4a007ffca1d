/*
 * Wraps one spatial-analysis object from mc_Spc_Anly70Lib behind methods that take interface-typed
 * feature classes and ID sets. Each method narrows its object arguments with `as` to the concrete
 * mcSFeatureCls or mcObjectIDs classes. If any checked argument is null or of another implementing
 * class, the method returns 0 without calling the library. Otherwise it forwards every argument,
 * in the same order, to the matching method on m_Analysis2 and returns that int unchanged. Most
 * checks come in pairs: one writes into a result feature class, and the "2" variant writes into an
 * IObjectIDs set.
 */
using mc_Spc_Anly70Lib;

namespace MapGisSpcAnly
{
    /// <summary>
    /// Holds no state except the shared analysis object, so the cost and side effects of each call
    /// come from the library. The class adds only argument narrowing and the early 0 return.
    /// </summary>
    public class DataCheck
    {
        /// <summary>
        /// Set once in the constructor and never reassigned, so every call on one DataCheck goes
        /// through the same library instance.
        /// </summary>
        private ISpatialAnalysis2 m_Analysis2;

        public DataCheck()
        {
            // Creates the library class directly, so a DataCheck can only exist if this object can
            // be created; if `new` throws, no instance is returned.
            m_Analysis2 = new mcSpatialAnalysis2Class();
        }

        //线裁剪面
        public int ClipArc(mc_basXcls7Lib.IVectorCls sFCls, mc_basObj7Lib.IObjectIDs searchIDs,
            mc_basObj7Lib.IObjectIDs resultIDs, mc_basObj7Lib.IObjectIDs shareIDs)
        {
            // The analysis calls receive the concrete classes, so each interface argument is
            // narrowed with `as`. `as` yields null instead of throwing, both for a null argument
            // and for an object of another class that implements the interface.
            mc_basXcls7Lib.mcSFeatureCls tmpCls = sFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basObj7Lib.mcObjectIDs tmpSearchIDs = searchIDs as mc_basObj7Lib.mcObjectIDs;
            mc_basObj7Lib.mcObjectIDs tmpResultIDs = resultIDs as mc_basObj7Lib.mcObjectIDs;
            mc_basObj7Lib.mcObjectIDs tmpShareIDs = shareIDs as mc_basObj7Lib.mcObjectIDs;
            // All four must survive the cast. For example, if resultIDs is some other IObjectIDs
            // implementation, tmpResultIDs is null, so ClipArc returns 0 and the library is never
            // touched.
            if (tmpCls == null || tmpSearchIDs == null || tmpResultIDs == null || tmpShareIDs == null)
            {
                // The same 0 comes back when the library call itself returns 0, so a caller
                // reading only the int cannot tell the two cases apart.
                return 0;
            }

            // Arguments keep their positions: sFCls first, then the search, result and share ID
            // sets, exactly as the caller supplied them.
            return m_Analysis2.ClipArc(tmpCls, tmpSearchIDs, tmpResultIDs, tmpShareIDs);
        }

        //合并标注面
        public int CombineLabelCls(mc_basXcls7Lib.IVectorCls srcLabelSFCls, mc_basXcls7Lib.IVectorCls destRegSFCls,
            short delNoLabelReg, mc_basObj7Lib.IObjectIDs partRegIDs)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcLabelSFCls = srcLabelSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpDestRegSFCls = destRegSFCls as mc_basXcls7Lib.mcSFeatureCls;
            // Only the three object arguments are narrowed. delNoLabelReg is a short and is
            // forwarded as given, whatever its value.
            mc_basObj7Lib.mcObjectIDs tmpPartRegIDs = partRegIDs as mc_basObj7Lib.mcObjectIDs;
            if (tmpSrcLabelSFCls == null || tmpDestRegSFCls == null || tmpPartRegIDs == null)
            {
                return 0;
            }

            // srcLabelSFCls and destRegSFCls are both mcSFeatureCls after the cast, so passing
            // them in swapped order would still compile; the order here decides which one the
            // library reads and which it writes.
            return m_Analysis2.CombineLabelCls(tmpSrcLabelSFCls, tmpDestRegSFCls, delNoLabelReg, tmpPartRegIDs);
        }

        //根据区建立标注点
        public int CreateLabelCls(mc_basXcls7Lib.IVectorCls srcRegSFCls, mc_basXcls7Lib.IVectorCls destPntSFCls,
            mc_basObj7Lib.IObjectIDs partRegIDs)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcRegSFCls = srcRegSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpDestPntSFCls = destPntSFCls as mc_basXcls7Lib.mcSFeatureCls;
            // The same narrowing as in CombineLabelCls, but with no flag: two feature classes and
            // one ID set, all of which must pass the check.
            mc_basObj7Lib.mcObjectIDs tmpPartRegIDs = partRegIDs as mc_basObj7Lib.mcObjectIDs;
            if (tmpSrcRegSFCls == null || tmpDestPntSFCls == null || tmpPartRegIDs == null)
            {
                return 0;
            }

            // Returns the library's int for this call directly; no post-processing or cleanup
            // happens here.
            return m_Analysis2.CreateLabelCls(tmpSrcRegSFCls, tmpDestPntSFCls, tmpPartRegIDs);
        }

        //检查裸露弧段 -- resultCls
        public int CrossCheck(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basXcls7Lib.IVectorCls resultSFCls)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpResultSFCls = resultSFCls as mc_basXcls7Lib.mcSFeatureCls;
            // This overload sends its result to a feature class; CrossCheck2 takes the same source
            // but an ID set for the result.
            if (tmpSrcSFCls == null || tmpResultSFCls == null)
            {
                return 0;
            }

            // Both checked classes are forwarded as they are, with no change to their contents
            // before the call.
            return m_Analysis2.CrossCheck(tmpSrcSFCls, tmpResultSFCls);
        }

        //检查裸露弧段 -- IDs
        public int CrossCheck2(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basObj7Lib.IObjectIDs resultIDs)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basObj7Lib.mcObjectIDs tmpResultIDs = resultIDs as mc_basObj7Lib.mcObjectIDs;
            // The "2" form narrows the result to mcObjectIDs instead of mcSFeatureCls, but the
            // rule is the same: either failed cast returns 0.
            if (tmpSrcSFCls == null || tmpResultIDs == null)
            {
                return 0;
            }

            return m_Analysis2.CrossCheck2(tmpSrcSFCls, tmpResultIDs);
        }

        //检查悬挂弧段
        public int DangleLineCheck(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basXcls7Lib.IVectorCls resultSFCls)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpResultSFCls = resultSFCls as mc_basXcls7Lib.mcSFeatureCls;
            // Same two-feature-class shape as CrossCheck: source first, result second, and both
            // must be mcSFeatureCls.
            if (tmpSrcSFCls == null || tmpResultSFCls == null)
            {
                return 0;
            }

            return m_Analysis2.DangleLineCheck(tmpSrcSFCls, tmpResultSFCls);
        }

        //检查悬挂弧段
        public int DangleLineCheck2(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basObj7Lib.IObjectIDs resultIDs)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basObj7Lib.mcObjectIDs tmpResultIDs = resultIDs as mc_basObj7Lib.mcObjectIDs;
            // Result goes to an ID set; a null resultIDs returns 0 here rather than reaching the
            // library.
            if (tmpSrcSFCls == null || tmpResultIDs == null)
            {
                return 0;
            }

            return m_Analysis2.DangleLineCheck2(tmpSrcSFCls, tmpResultIDs);
        }

        //提取线文件端点
        public int GetNode(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basXcls7Lib.IVectorCls destSFCls)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpDestSFCls = destSFCls as mc_basXcls7Lib.mcSFeatureCls;
            // Both source and destination must be mcSFeatureCls; the destination is handed to the
            // library unchanged.
            if (tmpSrcSFCls == null || tmpDestSFCls == null)
            {
                return 0;
            }

            return m_Analysis2.GetNode(tmpSrcSFCls, tmpDestSFCls);
        }

        //检查线压区
        public int LinOverRegCheck(mc_basXcls7Lib.IVectorCls srcSFCls0, mc_basXcls7Lib.IVectorCls srcSFCls, mc_basXcls7Lib.IVectorCls resultSFCls)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls0 = srcSFCls0 as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpResultSFCls = resultSFCls as mc_basXcls7Lib.mcSFeatureCls;
            // Three feature classes are checked. srcSFCls0 and srcSFCls have the same type, so
            // their order is the caller's responsibility.
            if (tmpSrcSFCls0 == null || tmpSrcSFCls == null || tmpResultSFCls == null)
            {
                return 0;
            }

            // srcSFCls0 stays first and srcSFCls second, matching the parameter order of the
            // public method.
            return m_Analysis2.LinOverRegCheck(tmpSrcSFCls0, tmpSrcSFCls, tmpResultSFCls);
        }

        //检查线压区
        public int LinOverRegCheck2(mc_basXcls7Lib.IVectorCls srcSFCls0, mc_basXcls7Lib.IVectorCls srcSFCls, mc_basObj7Lib.IObjectIDs resultIDs)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls0 = srcSFCls0 as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basObj7Lib.mcObjectIDs tmpResultIDs = resultIDs as mc_basObj7Lib.mcObjectIDs;
            // Like LinOverRegCheck, except the third argument is narrowed to mcObjectIDs.
            if (tmpSrcSFCls0 == null || tmpSrcSFCls == null || tmpResultIDs == null)
            {
                return 0;
            }

            return m_Analysis2.LinOverRegCheck2(tmpSrcSFCls0, tmpSrcSFCls, tmpResultIDs);
        }

        //检查重叠弧段 -- resultCls
        public int OverlapCheck(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basXcls7Lib.IVectorCls resultSFCls)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpResultSFCls = resultSFCls as mc_basXcls7Lib.mcSFeatureCls;
            // Result-class form of the overlap check, narrowed the same way as CrossCheck.
            if (tmpSrcSFCls == null || tmpResultSFCls == null)
            {
                return 0;
            }

            return m_Analysis2.OverlapCheck(tmpSrcSFCls, tmpResultSFCls);
        }

        //检查重叠弧段 -- IDs
        public int OverlapCheck2(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basObj7Lib.IObjectIDs resultIDs)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basObj7Lib.mcObjectIDs tmpResultIDs = resultIDs as mc_basObj7Lib.mcObjectIDs;
            // ID-set form; the same source narrowing, with the result set as the only difference.
            if (tmpSrcSFCls == null || tmpResultIDs == null)
            {
                return 0;
            }

            return m_Analysis2.OverlapCheck2(tmpSrcSFCls, tmpResultIDs);
        }

        //检查重叠点
        public int PntOverlapCheck(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basXcls7Lib.IVectorCls resultSFCls)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpResultSFCls = resultSFCls as mc_basXcls7Lib.mcSFeatureCls;
            // Same guard pattern as the other two-class checks; nothing specific to points is
            // validated here.
            if (tmpSrcSFCls == null || tmpResultSFCls == null)
            {
                return 0;
            }

            return m_Analysis2.PntOverlapCheck(tmpSrcSFCls, tmpResultSFCls);
        }

        //检查重叠点 -- IDs
        public int PntOverlapCheck2(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basObj7Lib.IObjectIDs resultIDs)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basObj7Lib.mcObjectIDs tmpResultIDs = resultIDs as mc_basObj7Lib.mcObjectIDs;
            // ID-set counterpart of PntOverlapCheck, with the same early return of 0.
            if (tmpSrcSFCls == null || tmpResultIDs == null)
            {
                return 0;
            }

            return m_Analysis2.PntOverlapCheck2(tmpSrcSFCls, tmpResultIDs);
        }

        //区自动生成
        public int ReBuildReg(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basXcls7Lib.IVectorCls destSFCls,
            bool bCreateLabelDot, bool bUnitReg, bool bUnitByAtt, string FieldName, bool bUnitLabelDot, short delNodLabelReg)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpDestSFCls = destSFCls as mc_basXcls7Lib.mcSFeatureCls;
            // Only the two feature classes are checked. The five bools, FieldName and
            // delNodLabelReg are forwarded without validation, so a null or empty FieldName still
            // reaches the library.
            if (tmpSrcSFCls == null || tmpDestSFCls == null)
            {
                return 0;
            }

            // Flags keep their positions: bCreateLabelDot, bUnitReg, bUnitByAtt, FieldName,
            // bUnitLabelDot, then delNodLabelReg. The bools are adjacent and of the same type, so
            // reordering them silently changes behaviour.
            return m_Analysis2.ReBuildReg(tmpSrcSFCls, tmpDestSFCls, bCreateLabelDot, bUnitReg, bUnitByAtt, FieldName, bUnitLabelDot, delNodLabelReg);
        }

        //检查区重叠弧段 -- ResultCls
        public int RegOverlapRegCheck(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basXcls7Lib.IVectorCls resultSFCls)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpResultSFCls = resultSFCls as mc_basXcls7Lib.mcSFeatureCls;
            // Single-source form with a result class; compare RegOverlapRegCheckEx, which takes
            // two sources.
            if (tmpSrcSFCls == null || tmpResultSFCls == null)
            {
                return 0;
            }

            return m_Analysis2.RegOverlapRegCheck(tmpSrcSFCls, tmpResultSFCls);
        }

        //检查区重叠弧段 -- IDs
        public int RegOverlapRegCheck2(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basObj7Lib.IObjectIDs resultIDs)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basObj7Lib.mcObjectIDs tmpResultIDs = resultIDs as mc_basObj7Lib.mcObjectIDs;
            // ID-set variant; a failed cast on either argument gives 0.
            if (tmpSrcSFCls == null || tmpResultIDs == null)
            {
                return 0;
            }

            return m_Analysis2.RegOverlapRegCheck2(tmpSrcSFCls, tmpResultIDs);
        }

        //检查区重叠弧段 -- ResultCls
        public int RegOverlapRegCheckEx(mc_basXcls7Lib.IVectorCls srcSFCls0, mc_basXcls7Lib.IVectorCls srcSFCls, mc_basXcls7Lib.IVectorCls resultSFCls)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls0 = srcSFCls0 as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpResultSFCls = resultSFCls as mc_basXcls7Lib.mcSFeatureCls;
            // Two source classes plus a result class, all required; srcSFCls0 is passed ahead of
            // srcSFCls.
            if (tmpSrcSFCls0 == null || tmpSrcSFCls == null || tmpResultSFCls == null)
            {
                return 0;
            }

            return m_Analysis2.RegOverlapRegCheckEx(tmpSrcSFCls0, tmpSrcSFCls, tmpResultSFCls);
        }

        //检查区重叠弧段 -- IDs
        public int RegOverlapRegCheckEx2(mc_basXcls7Lib.IVectorCls srcSFCls0, mc_basXcls7Lib.IVectorCls srcSFCls,
            mc_basObj7Lib.IObjectIDs resultIDs)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls0 = srcSFCls0 as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basObj7Lib.mcObjectIDs tmpResultIDs = resultIDs as mc_basObj7Lib.mcObjectIDs;
            // Mirrors RegOverlapRegCheckEx, but the result is narrowed to mcObjectIDs.
            if (tmpSrcSFCls0 == null || tmpSrcSFCls == null || tmpResultIDs == null)
            {
                return 0;
            }

            return m_Analysis2.RegOverlapRegCheckEx2(tmpSrcSFCls0, tmpSrcSFCls, tmpResultIDs);
        }

        //搜索包含子区的区
        public int SearchSubReg(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basObj7Lib.IObjectIDs srcRegIDs)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basObj7Lib.mcObjectIDs tmpSrcRegIDs = srcRegIDs as mc_basObj7Lib.mcObjectIDs;
            // Both the class and srcRegIDs must pass the cast. srcRegIDs is the only ID argument,
            // and the library receives it as is.
            if (tmpSrcSFCls == null || tmpSrcRegIDs == null)
            {
                return 0;
            }

            return m_Analysis2.SearchSubReg(tmpSrcSFCls, tmpSrcRegIDs);
        }

        //检查弧段自封闭 -- resultCls
        public int SelfCloseCheck(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basXcls7Lib.IVectorCls resultSFCls)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpResultSFCls = resultSFCls as mc_basXcls7Lib.mcSFeatureCls;
            // Result-class form, guarded like the other two-class checks.
            if (tmpSrcSFCls == null || tmpResultSFCls == null)
            {
                return 0;
            }

            return m_Analysis2.SelfCloseCheck(tmpSrcSFCls, tmpResultSFCls);
        }

        //检查弧段自封闭 -- IDs
        public int SelfCloseCheck2(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basObj7Lib.IObjectIDs resultIDs)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basObj7Lib.mcObjectIDs tmpResultIDs = resultIDs as mc_basObj7Lib.mcObjectIDs;
            // ID-set form of SelfCloseCheck.
            if (tmpSrcSFCls == null || tmpResultIDs == null)
            {
                return 0;
            }

            return m_Analysis2.SelfCloseCheck2(tmpSrcSFCls, tmpResultIDs);
        }

        //检查自相交 -- ResultCls
        public int SelfCrossCheck(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basXcls7Lib.IVectorCls resultSFCls)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpResultSFCls = resultSFCls as mc_basXcls7Lib.mcSFeatureCls;
            // Same narrowing and early return as SelfCloseCheck; only the library method differs.
            if (tmpSrcSFCls == null || tmpResultSFCls == null)
            {
                return 0;
            }

            return m_Analysis2.SelfCrossCheck(tmpSrcSFCls, tmpResultSFCls);
        }

        //检查自相交 -- IDs
        public int SelfCrossCheck2(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basObj7Lib.IObjectIDs resultIDs)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basObj7Lib.mcObjectIDs tmpResultIDs = resultIDs as mc_basObj7Lib.mcObjectIDs;
            // ID-set counterpart, returning whatever SelfCrossCheck2 yields.
            if (tmpSrcSFCls == null || tmpResultIDs == null)
            {
                return 0;
            }

            return m_Analysis2.SelfCrossCheck2(tmpSrcSFCls, tmpResultIDs);
        }

        //自动打断自相交
        public int SelfCrossClip(mc_basXcls7Lib.IVectorCls sFCls, mc_basObj7Lib.IObjectIDs toClipIDs)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpCls = sFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basObj7Lib.mcObjectIDs tmpToClipIDs = toClipIDs as mc_basObj7Lib.mcObjectIDs;
            // Two arguments are required: the feature class and the IDs listed in toClipIDs.
            if (tmpCls == null || tmpToClipIDs == null)
            {
                return 0;
            }

            // The feature class is passed as sFCls; whatever the library changes happens in that
            // object, not in a copy made here.
            return m_Analysis2.SelfCrossClip(tmpCls, tmpToClipIDs);
        }

        //类SQL逻辑分析
        public int SpaGeoSql(mc_basXcls7Lib.IVectorCls srcSFCls0, mc_basXcls7Lib.IVectorCls srcSFCls, mc_basXcls7Lib.IVectorCls destSFCls,
            meGSQLOper opType, short flag)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls0 = srcSFCls0 as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpDestSFCls = destSFCls as mc_basXcls7Lib.mcSFeatureCls;
            // Three feature classes must pass. opType and flag are forwarded unchecked, so any
            // meGSQLOper value or short reaches the library.
            if (tmpSrcSFCls0 == null || tmpSrcSFCls == null || tmpDestSFCls == null)
            {
                return 0;
            }

            // Argument order is srcSFCls0, srcSFCls, destSFCls, then the operation and flag.
            return m_Analysis2.SpaGeoSql(tmpSrcSFCls0, tmpSrcSFCls, tmpDestSFCls, opType, flag);
        }

        //按弧段切分面
        public int SpliteRegion(mc_basXcls7Lib.IVectorCls srcRegSFCls, mc_basObj7Lib.IObjectIDs srcRegIDs,
            mc_basObj7Lib.IGeoLine spliteLin, mc_basObj7Lib.IObjectIDs resultRegIDs)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcRegSFCls = srcRegSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basObj7Lib.mcObjectIDs tmpSrcRegIDs = srcRegIDs as mc_basObj7Lib.mcObjectIDs;
            mc_basObj7Lib.mcObjectIDs tmpResultRegIDs = resultRegIDs as mc_basObj7Lib.mcObjectIDs;
            // Only three of the four inputs are checked. spliteLin is already the IGeoLine the
            // library takes, so it is neither cast nor null-checked.
            if (tmpSrcRegSFCls == null || tmpSrcRegIDs == null || tmpResultRegIDs == null)
            {
                return 0;
            }

            // A null spliteLin therefore reaches the library, unlike a null feature class or ID
            // set, which returns 0 above.
            return m_Analysis2.SpliteRegion(tmpSrcRegSFCls, tmpSrcRegIDs, spliteLin, tmpResultRegIDs);
        }

        //面矢量转线矢量
        public int SRegToSLin(mc_basXcls7Lib.IVectorCls srcRegSFCls, mc_basXcls7Lib.IVectorCls destLinSFCls)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcRegSFCls = srcRegSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls tmpDestLinSFCls = destLinSFCls as mc_basXcls7Lib.mcSFeatureCls;
            // Source and destination are both mcSFeatureCls, so which class is read and which is
            // written depends only on argument order.
            if (tmpSrcRegSFCls == null || tmpDestLinSFCls == null)
            {
                return 0;
            }

            return m_Analysis2.SRegToSLin(tmpSrcRegSFCls, tmpDestLinSFCls);
        }

        //根据弧段建立区
        public int TopoRegion(mc_basXcls7Lib.IVectorCls srcLinSFCls, mc_basObj7Lib.IObjectIDs srcLinIDs,
            mc_basXcls7Lib.IVectorCls destRegSFCls, mc_basObj7Lib.IObjectIDs resultRegIDs)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcLinSFCls = srcLinSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basObj7Lib.mcObjectIDs tmpSrcLinIDs = srcLinIDs as mc_basObj7Lib.mcObjectIDs;
            mc_basXcls7Lib.mcSFeatureCls tmpDestRegSFCls = destRegSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basObj7Lib.mcObjectIDs tmpResultRegIDs = resultRegIDs as mc_basObj7Lib.mcObjectIDs;
            // This is the widest check here: two feature classes and two ID sets must all pass the
            // cast before any work is done.
            if (tmpSrcLinSFCls == null || tmpSrcLinIDs == null || tmpDestRegSFCls == null || tmpResultRegIDs == null)
            {
                return 0;
            }

            // Source line class and IDs come first, then the destination class and the result ID
            // set.
            return m_Analysis2.TopoRegion(tmpSrcLinSFCls, tmpSrcLinIDs, tmpDestRegSFCls, tmpResultRegIDs);
        }

        //面合并
        public int UnionRegion(mc_basXcls7Lib.IVectorCls srcSFCls, mc_basObj7Lib.IObjectIDs unionRegIDs, mc_basObj7Lib.IObjectIDs resultRegIDs)
        {
            mc_basXcls7Lib.mcSFeatureCls tmpSrcSFCls = srcSFCls as mc_basXcls7Lib.mcSFeatureCls;
            mc_basObj7Lib.mcObjectIDs tmpUnionRegIDs = unionRegIDs as mc_basObj7Lib.mcObjectIDs;
            mc_basObj7Lib.mcObjectIDs tmpResultRegIDs = resultRegIDs as mc_basObj7Lib.mcObjectIDs;
            // Requires the class plus both ID sets; if unionRegIDs fails the cast, nothing is
            // forwarded.
            if (tmpSrcSFCls == null || tmpUnionRegIDs == null || tmpResultRegIDs == null)
            {
                return 0;
            }

            // Returns the library's int; resultRegIDs is the object passed in, so any IDs the
            // library adds land in the caller's own set.
            return m_Analysis2.UnionRegion(tmpSrcSFCls, tmpUnionRegIDs, tmpResultRegIDs);
        }



    }
}
