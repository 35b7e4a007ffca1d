// Stand-in for the engine's mc_basNCls7Lib COM interop library (network analysis), which can't
// be had here.
using System;
using mc_basObj7Lib;

namespace mc_basNCls7Lib
{
    public enum meTraceType { emTraceDown = 0, emTraceUp = 1 }

    public enum mePathFlowType { emFlowWith = 0, emFlowAgainst = 1 }

    public class mcNetCls { }
    public class mcNetFlagList { }
    public class mcNetBarrierList { }
    public class mcPathInfos { }
    public class mcStartPathInfos { }
    public class mcConnectParts { }
    public class mcStopLocateInfos { }
    public class mcLoopSpaceInfos { }
    public class mcAllocInfo { }

    public class mcNetAnalyse
    {
        public int SetNetCls(mcNetCls net) { throw new NotImplementedException(); }
        public int SetNetFlagList(mcNetFlagList flags) { throw new NotImplementedException(); }
        public int SetNetBarList(mcNetBarrierList barriers) { throw new NotImplementedException(); }
        public int ClearBarriers() { throw new NotImplementedException(); }
        public int ClearFlags() { throw new NotImplementedException(); }
        public int PathAnalyse(bool ifCanTour, bool ifCanRound, ref mcPathInfos outInfo) { throw new NotImplementedException(); }
        public int DeleliverAnalyse(mcNetFlagList starts, mcNetFlagList termini, ref mcStartPathInfos outInfo) { throw new NotImplementedException(); }
        public int TraceAnalyse(bool PassFlag, meTraceType type, ref double AccWgtVal, ref mcLongList NodsInf, ref mcLongList EdgesInf) { throw new NotImplementedException(); }
        public int FindCommonAncestors(bool PassFlag, ref double AccWgtVal, ref mcLongList NodsInf, ref mcLongList EdgesInf) { throw new NotImplementedException(); }
        public int FindCommonCostate(bool PassFlag, ref double AccWgtVal, ref mcLongList NodsInf, ref mcLongList EdgesInf) { throw new NotImplementedException(); }
        public int FindConnectedElem(ref mcConnectParts outInfo) { throw new NotImplementedException(); }
        public int FindDisConnectedElem(ref mcConnectParts outInfo) { throw new NotImplementedException(); }
        public int FlowAnalyse(bool ifSaveDirect) { throw new NotImplementedException(); }
        public int FlowPathAnalyse(bool PassFlag, mePathFlowType type, ref mcPathInfos outInfo) { throw new NotImplementedException(); }
        public int LocatAnalyse(int centerNum, int limit, mcLongList centers, mcLongList stops, ref mcStopLocateInfos outInfo) { throw new NotImplementedException(); }
        public int LoopAnalyse(mcRect rect, ref mcLoopSpaceInfos outInfo) { throw new NotImplementedException(); }
        public int ResAllocAnalyse(ref mcAllocInfo allocInfo) { throw new NotImplementedException(); }
    }
}
