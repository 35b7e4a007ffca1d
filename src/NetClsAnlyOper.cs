using mc_basNCls7Lib;
using mc_basObj7Lib;

namespace MapGisSpcAnly
{
    /// <summary>
    /// Thin pass-through to one network-analysis object; the network class, barriers and flags set
    /// on it carry over to every later analysis.
    /// </summary>
    public class NetClsAnlyOper
    {
        private mcNetAnalyse m_NetAnalyse;

        public NetClsAnlyOper()
        {
            m_NetAnalyse = new mcNetAnalyse();
        }

        /// <summary>
        /// 设置网络的影响条件.
        /// </summary>
        /// <param name="NetBatLst">里面放着网络的影响条件。</param>
        /// <returns>0 不成功.</returns>
        public int SetNetBarList(mcNetBarrierList NetBatLst)
        {
            return m_NetAnalyse.SetNetBarList(NetBatLst);
        }

        /// <summary>
        /// 设置网络分析所使用的网络类
        /// </summary>
        /// <param name="NetCls">网络类对象</param>
        /// <returns>0 不成功.</returns>
        public int SetNetCls(mcNetCls NetCls)
        {
            return m_NetAnalyse.SetNetCls(NetCls);
        }

        /// <summary>
        /// 设置网络分析的信息(包括点要素)
        /// 在分析前用户要用这个函数设置分析所需要的信息
        /// 在合适的时候可以调用ClearFlags()来取消在点上的标记
        /// </summary>
        /// <param name="NetFlagLst">点要素列表</param>
        /// <returns>0 不成功.</returns>
        public int SetNetFlagList(mcNetFlagList NetFlagLst)
        {
            return m_NetAnalyse.SetNetFlagList(NetFlagLst);
        }

        /// <summary>
        /// 清除网络的影响条件.
        /// </summary>
        /// <returns>0 不成功.</returns>
        private int ClearBarriers()
        {
            // Private, so callers cannot clear barriers through this wrapper.
            return m_NetAnalyse.ClearBarriers();
        }

        /// <summary>
        /// 清除网络分析中的点要素。
        /// </summary>
        /// <returns>0 不成功.</returns>
        public int ClearFlags()
        {
            return m_NetAnalyse.ClearFlags();
        }

        /// <summary>
        /// 进行网络递送分析。
        /// </summary>
        /// <param name="StartPos">出发点.</param>
        /// <param name="TerminiPos">终止点.</param>
        /// <returns>起始点的结果结构.</returns>
        public mcStartPathInfos DeleliverAnalyse(mcNetFlagList StartPos, mcNetFlagList TerminiPos)
        {
            // The engine fills outInfo through the ref argument; null is returned if it does not.
            mcStartPathInfos outInfo = null;
            m_NetAnalyse.DeleliverAnalyse(StartPos, TerminiPos, ref outInfo);
            return outInfo;
        }

        /// <summary>
        /// 找起始点（集）到终止点（集）的共同祖先起始点集和终止点集在
        /// SetNetFlagList(mcNetFlagList NetFlagLst)中设置，第一个点为起始点
        /// result返回值为真时才能得到以下结果
        /// </summary>
        /// <param name="PassFlag">这个参数用来判断在查找时，遇到零权点与负权点是否停止查找。</param>
        /// <param name="AccWgtVal">祖先的全权。</param>
        /// <param name="NodsInf">节点信息</param>
        /// <param name="EdgesInf">连接它们的弧段集。</param>
        /// <returns>0 不成功.</returns>
        public int FindCommonAncestors(bool PassFlag, out double AccWgtVal, out mcLongList NodsInf, out mcLongList EdgesInf)
        {
            // The out values are initialised before the call so they are defined even if the
            // engine leaves them untouched. The int result decides whether they are meaningful.
            AccWgtVal = 0.0;
            NodsInf = null;
            EdgesInf = null;
            return m_NetAnalyse.FindCommonAncestors(PassFlag, ref AccWgtVal, ref NodsInf, ref EdgesInf);
        }

        /// <summary>
        /// 找共同O状态.
        /// </summary>
        /// <param name="PassFlag">这个参数用来判断在查找时，遇到零权点与负权点是否停止查找。</param>
        /// <param name="AccWgtVal">O状态的权值.</param>
        /// <param name="NodsInf">节点信息.</param>
        /// <param name="EdgesInf">连接它们的弧段集。</param>
        /// <returns>0 不成功.</returns>
        public int FindCommonCostate(bool PassFlag, out double AccWgtVal, out mcLongList NodsInf, out mcLongList EdgesInf)
        {
            AccWgtVal = 0.0;
            NodsInf = null;
            EdgesInf = null;
            return m_NetAnalyse.FindCommonCostate(PassFlag, ref AccWgtVal, ref NodsInf, ref EdgesInf);
        }

        /// <summary>
        /// 找连通部分.
        /// </summary>
        /// <returns>连通部分的结果结构.</returns>
        public mcConnectParts FindConnectedElem()
        {
            mcConnectParts OutInfo = null;
            m_NetAnalyse.FindConnectedElem(ref OutInfo);
            return OutInfo;
        }

        /// <summary>
        /// 找非连通部分.
        /// </summary>
        /// <returns>非连通部分的结果结构.</returns>
        public mcConnectParts FindDisConnectedElem()
        {
            mcConnectParts OutInfo = null;
            m_NetAnalyse.FindDisConnectedElem(ref OutInfo);
            return OutInfo;
        }

        /// <summary>
        /// 流量分析
        /// </summary>
        /// <param name="ifSaveDirect">标志量，取1(TRUE)将流向信息保存，远程操作保存到服务器，取0流向结果保存在网络类中，可以通过GetNetRunInfo()得到流向信息.</param>
        /// <returns>0 不成功.</returns>
        public int FlowAnalyse(bool ifSaveDirect)
        {
            // The bool is passed straight through; the returned code is the only success signal.
            return m_NetAnalyse.FlowAnalyse(ifSaveDirect);
        }

        /// <summary>
        /// 流量路径分析
        /// </summary>
        /// <param name="PassFlag">这个参数用来判断在查找时，遇到零权点与负权点是否停止查找。</param>
        /// <param name="FlowPathMothd">流量分析方式</param>
        /// <returns>查找的结果</returns>
        public mcPathInfos FlowPathAnalyse(bool PassFlag, mePathFlowType FlowPathMothd)
        {
            mcPathInfos OutInfo = null;
            m_NetAnalyse.FlowPathAnalyse(PassFlag, FlowPathMothd, ref OutInfo);
            return OutInfo;
        }

        /// <summary>
        /// 选址分析
        /// </summary>
        /// <param name="LocatCenterNum">一次计算中心的数量.</param>
        /// <param name="LimitWgtRange">耗费数</param>
        /// <param name="CandiDateCenter">供分析的中心点候选集</param>
        /// <param name="CandidataStop">供分析的需求点的候选集</param>
        /// <returns>结果结构.</returns>
        public mcStopLocateInfos LocatAnalyse(int LocatCenterNum, int LimitWgtRange, mcLongList CandiDateCenter, mcLongList CandidataStop)
        {
            // The counts and candidate lists are passed unchecked; null means the engine produced
            // no result.
            mcStopLocateInfos OutInfo = null;
            m_NetAnalyse.LocatAnalyse(LocatCenterNum, LimitWgtRange, CandiDateCenter,
                CandidataStop, ref OutInfo);
            return OutInfo;
        }

        /// <summary>
        /// 图斑分析.
        /// </summary>
        /// <param name="Rect">在此Rect范围内查找循环图斑集.</param>
        /// <returns>返回循环图斑的信息.</returns>
        public mcLoopSpaceInfos LoopAnalyse(mcRect Rect)
        {
            mcLoopSpaceInfos OutInfo = null;
            m_NetAnalyse.LoopAnalyse(Rect, ref OutInfo);
            return OutInfo;
        }

        /// <summary>
        /// 区域路径分析.
        /// </summary>
        /// <param name="ifCanTour">是否进行环游分析true进行false不进行.</param>
        /// <param name="ifCanRound">是否回路true回路false不回路.</param>
        /// <returns>区域分析结果.</returns>
        public mcPathInfos PathAnalyse(bool ifCanTour, bool ifCanRound)
        {
            mcPathInfos outInfo = null;
            m_NetAnalyse.PathAnalyse(ifCanTour, ifCanRound, ref outInfo);
            return outInfo;
        }


        /// <summary>
        /// 资源分配分析.
        /// </summary>
        /// <param name="AllocInf">中心点与权值的结构.</param>
        public int ResAllocAnalyse(ref mcAllocInfo AllocInf)
        {
            // AllocInf is passed by ref and may be replaced or updated by the engine.
            return m_NetAnalyse.ResAllocAnalyse(ref AllocInf);
        }

        /// <summary>
        /// 追踪分析.
        /// </summary>
        /// <param name="PassFlag">这个参数用来判断在查找时，遇到零权点与负权点是否停止查找.</param>
        /// <param name="TraceMothod">方法.</param>
        /// <param name="AccWgtVal">累计权值.</param>
        /// <param name="NodsInf">节点信息.</param>
        /// <param name="EdgesInf">弧段信息.</param>
        /// <returns>0 不成功.</returns>
        public int TraceAnalyse(bool PassFlag, meTraceType TraceMothod, out double AccWgtVal, out mcLongList NodsInf, out mcLongList EdgesInf)
        {
            // Same out-initialisation pattern as FindCommonAncestors; check the returned code
            // before using NodsInf or EdgesInf.
            AccWgtVal = 0.0;
            NodsInf = null;
            EdgesInf = null;
            return m_NetAnalyse.TraceAnalyse(PassFlag, TraceMothod, ref AccWgtVal, ref NodsInf, ref EdgesInf);
        }
    }
}
