/*
 * Wraps one mcTopoBuffer2 engine that builds buffer zones around the features of a vector class
 * and writes them into a newly created region class. The constructor sets defaults, and
 * SetBufferOption can overwrite them. Every later analysis call reuses the same engine, so the
 * options and radius last set stay in force across calls. ConstantBufRadius and VariousBufRadius
 * work on classes the caller already has open. BufferByURL opens the source and database from URLs
 * itself, runs a constant-radius buffer and returns only the result's URL.
 */
using System;
using mc_Spc_Anly70Lib;
using mc_basXcls7Lib;
using mc_basObj7Lib;
using System.Windows.Forms;

namespace MapGisSpcAnly
{
    public class AnlyBuffer
    {
        // 成员变量
        // 缓冲区分析
        private mc_Spc_Anly70Lib.mcTopoBuffer2 m_TopoBuffer2;

        //构造函数
        public AnlyBuffer()
        {
            // These defaults stay in effect until SetBufferOption is called: no options dialog, no
            // progress bar, buffer method mceBufCast on both sides, ring joints and a trace radius
            // of zero.
            m_TopoBuffer2 = new mcTopoBuffer2();
            m_TopoBuffer2.bShowProgressBar = false;
            m_TopoBuffer2.BufTipDlg = 0;
            m_TopoBuffer2.BufMethod = meBufferType.mceBufCast;
            m_TopoBuffer2.SideType = meBufSideType.mceBLeftRight;
            m_TopoBuffer2.KnobFlg = meBufJointType.mceBufRing;  //默认情况下填充交集
            m_TopoBuffer2.TraceRadius = 0.0;

        }

        /// <summary>
        /// 设置缓冲区分析的分析参数
        /// </summary>
        /// <param name="BufTipDlg">是否弹出缓冲区选项对话框 0表示否 1表示是 默认为0</param>
        /// <param name="BufMethod">缓冲区分析方法 1为增长，0为投射型 默认为0</param>
        /// <param name="SideType">设置左右缓冲 1左缓冲 2右缓冲 3左右缓冲</param>
        /// <param name="KnobFlg">设置交集处理的方式 0断开 1圆弧</param>
        /// <param name="TraceRadius">跟踪半径</param>
        /// <param name="ShowProgressBar">是否显示进度条 True:显示 false:不显示 默认为true</param>
        /// <returns>成功返回1,失败返回0</returns>
        public int SetBufferOption(short BufTipDlg, short BufMethod, short SideType,
            short KnobFlg, double TraceRadius, bool ShowProgressBar)
        {
            // Each checked argument is applied only when it is in its listed range; an
            // out-of-range value is ignored and the previous setting kept. For example,
            // SetBufferOption(2, 1, 4, 0, 0.5, true) leaves BufTipDlg and SideType unchanged, sets
            // BufMethod from 1 and KnobFlg from 0, sets the trace radius to 0.5 and turns the
            // progress bar on.
            if (BufTipDlg == 0 || BufTipDlg == 1)
            {
                m_TopoBuffer2.BufTipDlg = BufTipDlg;
            }
            if (BufMethod == 0 || BufMethod == 1)
            {
                m_TopoBuffer2.BufMethod = (meBufferType)BufMethod;
            }
            if (SideType >= 1 && SideType <= 3)
            {
                m_TopoBuffer2.SideType = (meBufSideType)SideType;
            }
            if (KnobFlg == 0 || KnobFlg == 1)
            {
                m_TopoBuffer2.KnobFlg = (meBufJointType)KnobFlg;
            }
            // TraceRadius and ShowProgressBar are taken without checks, and 1 is returned whatever
            // was ignored.
            m_TopoBuffer2.TraceRadius = TraceRadius;
            m_TopoBuffer2.bShowProgressBar = ShowProgressBar;
            return 1;
        }

        /// <summary>
        /// 常缓冲区半径分析(mcOpr_EqualBufAnalyse)
        /// </summary>
        /// <param name="srcVCls">源分析类</param>
        /// <param name="gdb">数据库</param>
        /// <param name="destName">目标类名</param>
        /// <param name="Dis">缓冲半径</param>
        /// <returns>成功返回分析结果类,否则返回空值</returns>
        public mcSFeatureCls ConstantBufRadius(IVectorCls srcVCls, IGDataBase gdb, string destName, double Dis)
        {
            // The source must be an mcSFeatureCls; any other class yields null before the database
            // is touched.
            mc_basXcls7Lib.mcSFeatureCls srcCls = srcVCls as mcSFeatureCls;
            if (srcCls == null) return null;
            // The destination comes from asking the database for an empty pure vector class and
            // creating it under destName as a region class with the source's fields. A failed cast
            // of the lookup returns null, while a failed create throws.
            IBasCls cls = gdb.get_XClass(meXClsType.mcePureVectorCls);
            IVectorCls destVCls = cls as IVectorCls;
            mcSFeatureCls destCls = null;

            if (destVCls != null)
            {
                mc_basObj7Lib.mcFields fields = null;
                srcVCls.GetFields(ref fields);
                int createResult = destVCls.Create(destName, meGeomConstrainType.mceGeo_Region,
                    mc_basObj7Lib.meExtFieldsType.meNoExtFields, 0, fields);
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
            // The radius is stored on the shared engine, so it also stays set for later calls.
            m_TopoBuffer2.SetBufRadius(Dis, -1.0);
            try
            {
                m_TopoBuffer2.ConstantBufRadius(srcCls, destCls, null);

            }
            catch (System.Exception exp)
            {
                // Failures in the buffer run are shown in a message box and not rethrown, so the
                // created destination class is returned either way.
                MessageBox.Show(exp.ToString(), "缓冲区分析出现异常");
            }
            return destCls;
        }

        /// <summary>
        /// 变缓冲区半径分析(mcOpr_DiffBufAnalyse)
        /// </summary>
        /// <param name="srcVCls">源分析类</param>
        /// <param name="gdb">数据库</param>
        /// <param name="destName">目标类名</param>
        /// <param name="srcIDs">待分析的自由对象集合</param>
        /// <returns>成功返回分析结果类,否则返回空值</returns>
        public mcSFeatureCls VariousBufRadius(IVectorCls srcVCls, IGDataBase gdb, string destName, IObjectIDs srcIDs)
        {
            mc_basXcls7Lib.mcSFeatureCls srcCls = srcVCls as mcSFeatureCls;
            mc_basObj7Lib.mcObjectIDs ids = srcIDs as mc_basObj7Lib.mcObjectIDs;
            // Both the source class and the ID list must have the concrete library types, else
            // null is returned.
            if ((srcCls == null) || (ids == null)) return null;
            IBasCls cls = gdb.get_XClass(meXClsType.mcePureVectorCls);
            IVectorCls destVCls = cls as IVectorCls;
            mcSFeatureCls destCls = null;

            if (destVCls != null)
            {
                mc_basObj7Lib.mcFields fields = null;
                srcVCls.GetFields(ref fields);
                int createResult = destVCls.Create(destName, meGeomConstrainType.mceGeo_Region,
                    mc_basObj7Lib.meExtFieldsType.meNoExtFields, 0, fields);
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
            try
            {
                // No radius is set here; the engine receives the selected object IDs where
                // ConstantBufRadius passes null.
                m_TopoBuffer2.VariousBufRadius(srcCls, destCls, ids);

            }
            catch (System.Exception exp)
            {
                MessageBox.Show(exp.ToString(), "缓冲区分析出现异常");
            }
            return destCls;
        }


        /// <summary>
        /// Runs the same constant-radius buffer as ConstantBufRadius but opens everything from
        /// URLs. It returns the result class's URL, or null when the source or database can't be
        /// opened or no vector class is obtained.
        /// </summary>
        public string BufferByURL(string ClsUrl, string GDBUrl, string destName, double Dis)
        {
            mc_basXcls7Lib.mcSFeatureCls destCls = null;
            mc_basXcls7Lib.mcSFeatureCls srcCls = new mcSFeatureCls();
            if (srcCls.Open(ClsUrl, 1) <= 0)
            {
                return null;
            }
            mc_basXcls7Lib.mcGDataBase gdb = null;
            // The source class and the database are closed on every way out of this block, early
            // returns and throws included.
            try
            {
                mc_basObj7Lib.mcFields fields = null;
                srcCls.GetFields(ref fields);
                gdb = new mcGDataBase();
                if(gdb.OpenByURL(GDBUrl) <= 0)
                {
                    return null;
                }
                mc_basXcls7Lib.IBasCls cls = gdb.get_XClass(meXClsType.mcePureVectorCls);
                mc_basXcls7Lib.IVectorCls destVCls = cls as mc_basXcls7Lib.IVectorCls;

                if (destVCls != null)
                {
                    int createResult = destVCls.Create(destName, meGeomConstrainType.mceGeo_Region,
                     mc_basObj7Lib.meExtFieldsType.meNoExtFields, 0, fields);
                    destCls = destVCls as mc_basXcls7Lib.mcSFeatureCls;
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
                m_TopoBuffer2.SetBufRadius(Dis, -1.0);
                try
                {
                    m_TopoBuffer2.ConstantBufRadius(srcCls, destCls, null);

                }
                catch (System.Exception exp)
                {
                    MessageBox.Show(exp.ToString(), "缓冲区分析出现异常");
                }
                // The URL is read before the destination class is closed, since it is the only
                // handle the caller gets back.
                string url = destCls.url;
                destCls.Close();
                return url;
            }
            finally
            {
                srcCls.Close();
                if (gdb != null) gdb.Close();
            }
        }

    } //class
} //namespace MapGisSpcAnly
