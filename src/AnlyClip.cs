/*
 * Wraps one mcSpatialAnalysis2 engine and one mcOverlayOption set to overlay a vector class with a
 * region class or a polygon set, writing the outcome into a newly created class. The constructor
 * sets the defaults, and SetClipOption and SetTolerance change the shared options and tolerance.
 * Each clip call copies the stored tolerance into the engine just before running. Clip and Clip2
 * use classes the caller has open. ClipByURL opens both inputs and the database by URL, closes
 * them when done and returns the result's URL.
 */
using mc_Spc_Anly70Lib;
using mc_basXcls7Lib;
using mc_basObj7Lib;
using System.Windows.Forms;

namespace MapGisSpcAnly
{
    public class AnlyClip
    {
        // 空间分析接口
        private mc_Spc_Anly70Lib.mcSpatialAnalysis2 m_Analysis2;
        /// <summary>
        /// These overlay options are passed unchanged to every clip call and change only through
        /// SetClipOption.
        /// </summary>
        private mc_Spc_Anly70Lib.mcOverlayOption m_ClipOption;
        /// <summary>
        /// The tolerance is kept here and copied into the engine at each clip, so SetTolerance
        /// takes effect on the next clip rather than at once.
        /// </summary>
        private double m_Tolerance = 0.00005;

        public AnlyClip()
        {
            m_Analysis2 = new mcSpatialAnalysis2();
            m_Analysis2.bShowProgressBar = false;
            m_ClipOption = new mcOverlayOption();
            // The defaults are attribute handling 1, intersection points produced, no shared-edge
            // extraction, no automatic sub-polygons and no graphic processing.
            m_ClipOption.AttOpr = 1;
            m_ClipOption.LabelPnt = 1;
			m_ClipOption.CleanNode = 0;
            m_ClipOption.ValidReg = 0;
            m_ClipOption.GrhOpr = 0;
        }
        /// <summary>
        /// 设置裁减分析的容限值
        /// </summary>
        /// <param name="Tolerance">容限值</param>
        /// <returns>成功返回1,失败返回0</returns>
        public int SetTolerance(double Tolerance)
        {
            // Any value is accepted, including zero or a negative one, and 1 is always returned.
            this.m_Tolerance = Tolerance;
            return 1;
        }
        /// <summary>
        /// 设置裁剪分析的分析参数
        /// </summary>
        /// <param name="AttOP">属性的处理方式</param>
        /// <param name="LabelPnt">两个类求交后是否产生交点 0表示否 1表示是</param>
        /// <param name="CleanNode">对于两个图形有重叠边的情况，是否提取共同边 0表示否 1表示是</param>
        /// <param name="ValidReg">是否自动生成子多边形 0表示否 1表示是 仅多区域类操作时有效</param>
        /// <param name="GrhOpr">图形处理方式 0无任何处理 1自动修改错误弧段 2自动删除多余点</param>
        /// <param name="ShowProgressBar">是否显示进度条 True:显示 false:不显示 默认为true</param>
        /// <returns>成功返回1,失败返回0</returns>
        public int SetClipOption(short AttOP, short LabelPnt, short CleanNode,
            short ValidReg, short GrhOpr, bool ShowProgressBar)
        {
            // Out-of-range arguments are ignored and the earlier value kept. For example,
            // SetClipOption(3, 1, 0, 2, 1, false) leaves AttOpr and ValidReg as they were, sets
            // LabelPnt 1, CleanNode 0 and GrhOpr 1, and hides the progress bar.
            if (AttOP >= -2 && AttOP <= 2)
            {
                this.m_ClipOption.AttOpr = AttOP;
            }
            if (LabelPnt == 0 || LabelPnt == 1)
            {
                this.m_ClipOption.LabelPnt = LabelPnt;
            }
            if (CleanNode == 0 || CleanNode == 1)
            {
                this.m_ClipOption.CleanNode = CleanNode;
            }
            if (ValidReg == 0 || ValidReg == 1)
            {
                this.m_ClipOption.ValidReg = ValidReg;
            }
            if (GrhOpr >= 0 && GrhOpr <= 2)
            {
                this.m_ClipOption.GrhOpr = GrhOpr;
            }
            this.m_Analysis2.bShowProgressBar = ShowProgressBar;
            return 1;
        }
        /// <summary>
        /// 叠置分析(mcOpr_Clip)
        /// </summary>
        /// <param name="srcVCls0">源分析类0</param>
        /// <param name="srcVcls">源分析类</param>
        /// <param name="gdb">数据库</param>
        /// <param name="destName">目标类名</param>
        /// <param name="opType">叠置分析类型</param>
        /// <returns>成功返回分析结果类,否则返回空值</returns>
        public mcSFeatureCls Clip(IVectorCls srcVCls0, IVectorCls srcVCls, IGDataBase gdb, string destName, meOverlayType opType)
        {
            mc_basXcls7Lib.mcSFeatureCls srcCls0 = srcVCls0 as mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls srcCls = srcVCls as mcSFeatureCls;
            if (srcCls0 == null || srcCls == null) return null;
            // Only the second class must be a region class. The first may have any geometry type,
            // and the result takes that first class's type and fields.
            if (srcCls.type != mc_basObj7Lib.meGeomConstrainType.mceGeo_Region)
            {
                throw (new System.ArgumentException("参数srcVCls必须是区类!"));
            }
            IBasCls cls = gdb.get_XClass(meXClsType.mcePureVectorCls);
            IVectorCls destVCls = cls as IVectorCls;
            mcSFeatureCls destCls = null;
            
            if (destVCls != null)
            {
                mc_basObj7Lib.mcFields fields = null;
                srcCls0.GetFields(ref fields);
                int createResult = 0;
                // An exception from Create is shown and turned into a null result, whereas a
                // create that just returns a non-positive code throws.
                try
                {
                    createResult = destVCls.Create(destName, srcCls0.type,
                        mc_basObj7Lib.meExtFieldsType.meNoExtFields, 0, fields);
                }
                catch (System.Exception exp)
                {
                    MessageBox.Show(exp.ToString(), "创建矢量类出现异常");
                    return null;
                }
                destCls = destVCls as mcSFeatureCls;
                if ((createResult <= 0) || (destCls == null))
                {
                    string prompt = "创建结果类失败," + destName + "类可能已存在!";
                    throw new System.Exception(prompt);
                }
            }
            else
            {
                return null;
            }
            // The tolerance is copied on each call so that the latest SetTolerance value is used.
            m_Analysis2.Tolerance = m_Tolerance;
            try
            {
                m_Analysis2.Clip(srcCls0, srcCls, destCls, opType, m_ClipOption);

            }
            catch (System.Exception exp)
            {
                // Clip failures are shown, not rethrown, and the destination class is still
                // returned.
                MessageBox.Show(exp.ToString(), "裁减出现异常");
            }
            return destCls;
        }
        /// <summary>
        /// Clips a feature class by a polygon set instead of by a second class. Unlike Clip, a
        /// failed create returns null rather than throwing, and no geometry type is checked.
        /// </summary>
        public mcSFeatureCls Clip2(IVectorCls srcVCls, mc_basObj7Lib.IGeoPolygons polygons,
            IGDataBase gdb, string destName, meOverlayType opType)
        {
            mc_basXcls7Lib.mcSFeatureCls srcCls = srcVCls as mcSFeatureCls;
            mc_basObj7Lib.mcGeoPolygons polys = polygons as mc_basObj7Lib.mcGeoPolygons;
            if (polys == null || srcCls == null) return null;
            IBasCls cls = gdb.get_XClass(meXClsType.mcePureVectorCls);
            IVectorCls destVCls = cls as IVectorCls;
            mcSFeatureCls destCls = null;

            if (destVCls != null)
            {
                mc_basObj7Lib.mcFields fields = null;
                srcCls.GetFields(ref fields);
                int createResult = destVCls.Create(destName, srcCls.type,
                    mc_basObj7Lib.meExtFieldsType.meNoExtFields, 0, fields);
                destCls = destVCls as mcSFeatureCls;
                if ((createResult <= 0) || (destCls == null))
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
            m_Analysis2.Tolerance = m_Tolerance;
            try
            {
                m_Analysis2.Clip2(srcCls, polys, destCls, opType, m_ClipOption);

            }
            catch (System.Exception exp)
            {
                MessageBox.Show(exp.ToString(), "裁减出现异常");
            }
            return destCls;

        }

        /// <summary>
        /// The first URL names the class to clip, and the second must be a region class. The result
        /// is created under ClsName in the database at GDBUrl. Returns the result's URL, or null
        /// when an input or the database cannot be opened.
        /// </summary>
        public string ClipByURL(string ClsUrl1, string ClsUrl2, string GDBUrl, string ClsName, mc_Spc_Anly70Lib.meOverlayType ClipType)
        {
            mc_basXcls7Lib.mcSFeatureCls destCls = null;
            mc_basXcls7Lib.mcSFeatureCls srcCls1 = new mcSFeatureCls();
            mc_basXcls7Lib.mcSFeatureCls srcCls2 = new mcSFeatureCls();
            if (srcCls1.Open(ClsUrl1, 1) <= 0)
            {
                return null;
            }
            if (srcCls2.Open(ClsUrl2, 1) <= 0)
            {
                // The first class is already open here and must be closed directly, because the
                // try/finally below has not been entered yet.
                srcCls1.Close();
                return null;
            }
            mc_basXcls7Lib.mcGDataBase gdb = null;
            // Both sources and the database are closed on every way out of this block, early
            // returns and throws included.
            try
            {
                // This check sits inside the try so that the ArgumentException still leaves both
                // sources closed.
                if (srcCls2.type != mc_basObj7Lib.meGeomConstrainType.mceGeo_Region)
                {
                    throw (new System.ArgumentException("参数ClsUrl2必须是区类!"));
                }
                mc_basObj7Lib.mcFields fields = null;
                srcCls1.GetFields(ref fields);
                gdb = new mcGDataBase();
                if (gdb.OpenByURL(GDBUrl) <= 0)
                {
                    return null;
                }
                mc_basXcls7Lib.IBasCls cls = gdb.get_XClass(meXClsType.mcePureVectorCls);
                mc_basXcls7Lib.IVectorCls destVCls = cls as mc_basXcls7Lib.IVectorCls;

                if (destVCls != null)
                {
                    int createResult = destVCls.Create(ClsName, srcCls1.type,
                        mc_basObj7Lib.meExtFieldsType.meNoExtFields, 0, fields);
                    destCls = destVCls as mc_basXcls7Lib.mcSFeatureCls;
                    if ((createResult <= 0) || (destCls == null))
                    {
                        string prompt = "创建结果类失败," + ClsName + "类可能已存在!";
                        throw new System.Exception(prompt);
                    }
                }
                else
                {
                    return null;
                }
                m_Analysis2.Tolerance = m_Tolerance;
                try
                {
                    m_Analysis2.Clip(srcCls1, srcCls2, destCls, ClipType, m_ClipOption);

                }
                catch (System.Exception exp)
                {
                    MessageBox.Show(exp.ToString(), "裁减出现异常");
                }
                // The URL is read before the result class is closed because it is what the caller
                // receives.
                string clsUrl = destCls.url;
                destCls.Close();
                return clsUrl;
            }
            finally
            {
                srcCls1.Close();
                srcCls2.Close();
                if (gdb != null) gdb.Close();
            }

        }
    }
}
