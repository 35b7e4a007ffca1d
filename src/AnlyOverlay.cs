/*
 * Runs a spatial overlay of two feature classes through the spatial analysis library and writes
 * the result into a new vector class in a geodatabase. Both entry points first ask CheckCanOverlay
 * which geometry type the result may have. They then create the result class with the first
 * source's fields and pass both sources to the shared analysis object with the current tolerance
 * and options. Tolerance and options live in instance fields, so SetTolerance and SetOverlayOption
 * affect every later overlay on the same instance. OverLay works on classes the caller already
 * holds, while OverlayByURL opens and closes them itself and returns the result's URL.
 */
using System;
using System.Windows.Forms;

namespace MapGisSpcAnly
{
    public class AnlyOverlay
    {
        /// <summary>
        /// One analysis object is reused by every overlay call. Its tolerance is overwritten just
        /// before each run, and its progress-bar flag persists until SetOverlayOption changes it.
        /// </summary>
        mc_Spc_Anly70Lib.mcSpatialAnalysis2 m_Analysis2;
        mc_Spc_Anly70Lib.mcOverlayOption m_OverlayOption;
        /// <summary>
        /// Copied into the analysis object only when an overlay starts, so a change takes effect on
        /// the next call.
        /// </summary>
        private double m_Tolerance;

        public AnlyOverlay()
        {
            m_Analysis2 = new mc_Spc_Anly70Lib.mcSpatialAnalysis2Class();
            m_Analysis2.bShowProgressBar = false;

            m_OverlayOption = new mc_Spc_Anly70Lib.mcOverlayOptionClass();
            m_OverlayOption.AttOpr = 1;
            m_OverlayOption.LabelPnt = 1;
            m_OverlayOption.CleanNode = 0;
            m_OverlayOption.ValidReg = 0;
            m_OverlayOption.GrhOpr = 0;

            m_Tolerance = 0.00005;      
        }
        /// <summary>
        /// No range check is made: any value, including zero or a negative one, is stored, and the
        /// status is always 1.
        /// </summary>
        public int SetTolerance(double Tolerance)
        {
            m_Tolerance = Tolerance;
            return 1;
        }
        /// <summary>
        /// Each option is checked against its own range and left at its previous value when outside
        /// it. For example, AttOP 3 or GrhOpr -1 change nothing, while the other in-range arguments
        /// still apply. The progress-bar flag is always applied, and the constant return of 1
        /// cannot tell a caller which values were rejected.
        /// </summary>
        public int SetOverlayOption(Int16 AttOP, Int16 LabelPnt, Int16 CleanNode, Int16 ValidReg, Int16 GrhOpr, Boolean ShowProgressBar)
        {
            if (AttOP >= -2 && AttOP <= 2)
            {
                m_OverlayOption.AttOpr = AttOP;
            }
            if (LabelPnt == 0 || LabelPnt == 1)
            {
                m_OverlayOption.LabelPnt = LabelPnt;
            }
            if (CleanNode == 0 || CleanNode == 1)
            {
                m_OverlayOption.CleanNode = CleanNode;
            }
            if (ValidReg == 0 || ValidReg == 1)
            {
                m_OverlayOption.ValidReg = ValidReg;
            }
            if (GrhOpr >= 0 && GrhOpr <= 2)
            {
                m_OverlayOption.GrhOpr = GrhOpr;
            }
            m_Analysis2.bShowProgressBar = ShowProgressBar;
            return 1;
        }
        //叠加分析
        public mc_basXcls7Lib.mcSFeatureCls OverLay(mc_basXcls7Lib.IVectorCls srcVCls0, mc_basXcls7Lib.IVectorCls srcVCls, mc_basXcls7Lib.IGDataBase gdb, string destName, mc_Spc_Anly70Lib.meOverlayType opType)
        {
            // Only this concrete feature class type can be overlaid. Any other vector class
            // returns null before anything is created.
            mc_basXcls7Lib.mcSFeatureCls srcSCls0 = srcVCls0 as mc_basXcls7Lib.mcSFeatureCls;
            mc_basXcls7Lib.mcSFeatureCls srcSCls = srcVCls as mc_basXcls7Lib.mcSFeatureCls;
            if (srcSCls0 == null || srcSCls == null) return null;

            mc_basObj7Lib.meGeomConstrainType GeomType = this.CheckCanOverlay(srcSCls0.type, srcSCls.type, (int)opType);
            if (GeomType == (mc_basObj7Lib.meGeomConstrainType)(-1))
                throw new Exception("输入的要素类不能进行指定的空间运算!");
            //创建要素类
            mc_basXcls7Lib.IBasCls newCls = gdb.get_XClass(mc_basObj7Lib.meXClsType.emXClsVector);
            // A class object that is not a vector class ends the call with null before anything is
            // created in the database.
            mc_basXcls7Lib.IVectorCls newVCls = newCls as mc_basXcls7Lib.IVectorCls;
            mc_basXcls7Lib.mcSFeatureCls destSCls = null;//结果类
            mc_basObj7Lib.mcFields destFlds = null;
            if (newVCls != null)
            {
                // The result class takes only the first source's field layout, filled into
                // destFlds by reference.
                srcSCls0.GetFields(ref destFlds);
                int createResult = newVCls.Create(destName, GeomType, mc_basObj7Lib.meExtFieldsType.meNoExtFields, 0, destFlds);
                destSCls = newVCls as mc_basXcls7Lib.mcSFeatureCls;
                // Either a non-positive create status or an object that is not a feature class
                // aborts with an exception whose message suggests the name is already taken.
                if (createResult <= 0 || destSCls == null)
                {
                    string prompt = "创建结果类失败," + destName + "类可能已存在!";
                    throw new Exception(prompt);
                }
            }
            else
                return null;
            m_Analysis2.Tolerance = m_Tolerance;
            try
            {
                 // An exception from the analysis is shown in a message box and not rethrown, so
                 // the class created above is returned whether or not the overlay finished.
                 // Nothing here closes it; the caller holds it open.
                 m_Analysis2.OverLay(srcSCls0, srcSCls, destSCls, opType, m_OverlayOption);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "叠加分析出现异常");
            }
            return destSCls;
        }
        /// <summary>
        /// 通过类的url 进行叠加分析 并返回Url
        /// </summary>
        /// <param name="ClsUrl1">干涉图层Url</param>
        /// <param name="ClsUrl2">被干涉图层Url</param>
        /// <param name="GDBUrl">数据库Url</param>
        /// <param name="destName">结果类名称（string）</param>
        /// <param name="type">meOverlayType type</param>
        /// <returns></returns>
        public string OverlayByURL(string ClsUrl1, string ClsUrl2, string GDBUrl, string destName, mc_Spc_Anly70Lib.meOverlayType type)
        {
            // If the second source fails to open, the first is closed by hand before returning
            // null, because the finally below is not yet in effect.
            mc_basXcls7Lib.mcSFeatureCls srcSCls0 = new mc_basXcls7Lib.mcSFeatureClsClass();
            mc_basXcls7Lib.mcSFeatureCls srcSCls = new mc_basXcls7Lib.mcSFeatureClsClass();
            mc_basXcls7Lib.mcSFeatureCls destSCls = null;
            if (srcSCls0.Open(ClsUrl1, 1) <= 0)
                return null;
            if (srcSCls.Open(ClsUrl2, 1) <= 0)
            {
                srcSCls0.Close();
                return null;
            }
            mc_basXcls7Lib.IGDataBase gdb = null;
            // Both sources and the database are closed on every way out of this block, early
            // returns and throws included.
            try
            {
                // The geometry check runs before the database is opened, so an invalid pair throws
                // while gdb is still null and the finally closes only the two sources.
                mc_basObj7Lib.meGeomConstrainType GeomType = CheckCanOverlay(srcSCls0.type, srcSCls.type, (int)type);
                if (GeomType == (mc_basObj7Lib.meGeomConstrainType)(-1))
                    throw new Exception("输入的类不能进行指定的空间运算！");
                //创建图层
                mc_basObj7Lib.mcFields flds = null;
                srcSCls0.GetFields(ref flds);
                gdb = new mc_basXcls7Lib.mcGDataBaseClass();
                // On a failed open gdb is already assigned, so the finally still calls Close on it
                // as well as on both sources.
                if (gdb.OpenByURL(GDBUrl) <= 0)
                    return null;
                mc_basXcls7Lib.IBasCls newCls = gdb.get_XClass(mc_basObj7Lib.meXClsType.emXClsVector);
                mc_basXcls7Lib.IVectorCls newVCls = newCls as mc_basXcls7Lib.IVectorCls;
                if (newVCls != null)
                {
                    //创建干涉输出图层
                    int createResult = newVCls.Create(destName, GeomType, mc_basObj7Lib.meExtFieldsType.meNoExtFields, 0, flds);
                    destSCls = newVCls as mc_basXcls7Lib.mcSFeatureCls;
                    if (createResult <= 0 || destSCls == null)
                    {
                        string prompt = "创建结果类失败," + destName + "类可能已存在!";
                        throw new Exception(prompt);
                    }
                }
                else
                    return null;
                m_Analysis2.Tolerance = m_Tolerance;
                try
                {
                    m_Analysis2.OverLay(srcSCls0, srcSCls, destSCls, type, m_OverlayOption);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), "叠加分析出现异常");
                }
                 // The URL is read before the result class is closed, and it is the only thing
                 // returned, so a caller reopens the class by URL to use it.
                 string url = destSCls.url;
                 destSCls.Close();
                 return url;
            }
            finally
            {
                srcSCls0.Close();
                srcSCls.Close();
                if (gdb != null) gdb.Close();
            }
        }
        //检查进行指定类型的叠加分析时干涉类和目标类的几何类型匹配情况
        private mc_basObj7Lib.meGeomConstrainType CheckCanOverlay(mc_basObj7Lib.meGeomConstrainType ClsType1, mc_basObj7Lib.meGeomConstrainType ClsType2, int OverLayType)
        {
            // Overlay types outside 0 to 7 get the same -1 sentinel as an unsupported geometry
            // pair, before the cast is made.
            if (OverLayType < 0x0000 || OverLayType > 0x0007)
                return (mc_basObj7Lib.meGeomConstrainType)(-1);

            mc_Spc_Anly70Lib.meOverlayType type = (mc_Spc_Anly70Lib.meOverlayType)OverLayType;
            // Each accepted pair returns the first class's own geometry type. A region class with
            // a point class under Update gives emGeomReg, while a point class with a region class
            // under Erase falls through to -1. Two point classes or two line classes match no
            // case.
            switch (ClsType1)
            {
                case mc_basObj7Lib.meGeomConstrainType.emGeomPnt:
                    if (ClsType2 == mc_basObj7Lib.meGeomConstrainType.emGeomLine)
                        if (type == mc_Spc_Anly70Lib.meOverlayType.emOverlayIdentity)
                            return mc_basObj7Lib.meGeomConstrainType.emGeomPnt;
                    if (ClsType2 == mc_basObj7Lib.meGeomConstrainType.emGeomReg)
                        if (type == mc_Spc_Anly70Lib.meOverlayType.emOverlayUpdate || type == mc_Spc_Anly70Lib.meOverlayType.emOverlayIdentity)
                            return mc_basObj7Lib.meGeomConstrainType.emGeomPnt;
                    break;
                case mc_basObj7Lib.meGeomConstrainType.emGeomLine:
                    if (ClsType2 == mc_basObj7Lib.meGeomConstrainType.emGeomReg)
                        if (type == mc_Spc_Anly70Lib.meOverlayType.emOverlayUpdate
                            || type == mc_Spc_Anly70Lib.meOverlayType.emOverlayIdentity
                            || type == mc_Spc_Anly70Lib.meOverlayType.emOverlayErase
                            || type == mc_Spc_Anly70Lib.meOverlayType.emOverlayCut)
                            return mc_basObj7Lib.meGeomConstrainType.emGeomLine;
                    break;
                case mc_basObj7Lib.meGeomConstrainType.emGeomReg:
                    if (ClsType2 == mc_basObj7Lib.meGeomConstrainType.emGeomReg)
                    {
                        if (type == mc_Spc_Anly70Lib.meOverlayType.emOverlayUpdate
                            || type == mc_Spc_Anly70Lib.meOverlayType.emOverlayIdentity
                            || type == mc_Spc_Anly70Lib.meOverlayType.emOverlayErase
                            || type == mc_Spc_Anly70Lib.meOverlayType.emOverlayCut
                            || type == mc_Spc_Anly70Lib.meOverlayType.emOverlaySplit)
                            return mc_basObj7Lib.meGeomConstrainType.emGeomReg;
                    }
                    if (ClsType2 == mc_basObj7Lib.meGeomConstrainType.emGeomPnt)
                    {
                        if (type == mc_Spc_Anly70Lib.meOverlayType.emOverlayUpdate
                            || type == mc_Spc_Anly70Lib.meOverlayType.emOverlayIdentity)
                            return mc_basObj7Lib.meGeomConstrainType.emGeomReg;
                    }
                    break;
                default:
                    break;
            }
            return (mc_basObj7Lib.meGeomConstrainType)(-1);
        }
    }
}
