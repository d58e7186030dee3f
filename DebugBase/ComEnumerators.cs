/*
 * Implements the debugger's COM enumerator interfaces on top of ComEnumWithCount, with one class
 * per element type. Each class adds only the typed Clone its interface requires. The clone is
 * built over the original's Items and given the original's Index, so it resumes at the same
 * position.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    // The debugger's COM enumerators over ComEnumWithCount. Clone copies the read position.
    public class EnumDebugErrorBreakpoints : ComEnumWithCount<IDebugErrorBreakpoint2>, IEnumDebugErrorBreakpoints2 {
        public EnumDebugErrorBreakpoints(IEnumerable<IDebugErrorBreakpoint2> items) : base(items) {
        }

        /// <summary>
        /// Always returns S_OK. The out parameter is typed to the interface the debugger expects,
        /// not to the class.
        /// </summary>
        public int Clone(out IEnumDebugErrorBreakpoints2 ppEnum) {
            // Setting Index after construction moves the new enumerator to the original's
            // position; without it, the clone would start wherever the base constructor places it.
            ppEnum = new EnumDebugErrorBreakpoints(Items) { Index = Index };
            return VSConstants.S_OK;
        }
    }

    /// <summary>
    /// The breakpoints are COM objects, so a clone hands out references to the same breakpoint
    /// objects, whether or not the item sequence itself is shared.
    /// </summary>
    public class EnumDebugBoundBreakpoints : ComEnumWithCount<IDebugBoundBreakpoint2>, IEnumDebugBoundBreakpoints2 {
        public EnumDebugBoundBreakpoints(IEnumerable<IDebugBoundBreakpoint2> items) : base(items) {
        }

        public int Clone(out IEnumDebugBoundBreakpoints2 ppEnum) {
            ppEnum = new EnumDebugBoundBreakpoints(Items) { Index = Index };
            return VSConstants.S_OK;
        }
    }

    /// <summary>
    /// Processes follow the same pattern; only the element type and the Clone signature change.
    /// </summary>
    public class EnumDebugProcesses : ComEnumWithCount<IDebugProcess2>, IEnumDebugProcesses2 {
        public EnumDebugProcesses(IEnumerable<IDebugProcess2> items) : base(items) {
        }

        public int Clone(out IEnumDebugProcesses2 ppEnum) {
            ppEnum = new EnumDebugProcesses(Items) { Index = Index };
            return VSConstants.S_OK;
        }
    }

    public class EnumDebugPorts : ComEnumWithCount<IDebugPort2>, IEnumDebugPorts2 {
        public EnumDebugPorts(IEnumerable<IDebugPort2> items) : base(items) {
        }

        public int Clone(out IEnumDebugPorts2 ppEnum) {
            ppEnum = new EnumDebugPorts(Items) { Index = Index };
            return VSConstants.S_OK;
        }
    }

    public class EnumDebugCodeContexts : ComEnumWithCount<IDebugCodeContext2>, IEnumDebugCodeContexts2 {
        public EnumDebugCodeContexts(IEnumerable<IDebugCodeContext2> items) : base(items) {
        }

        public int Clone(out IEnumDebugCodeContexts2 ppEnum) {
            ppEnum = new EnumDebugCodeContexts(Items) { Index = Index };
            return VSConstants.S_OK;
        }
    }

    public class EnumDebugModules : ComEnumWithCount<IDebugModule2>, IEnumDebugModules2 {
        public EnumDebugModules(IEnumerable<IDebugModule2> items) : base(items) {
        }

        public int Clone(out IEnumDebugModules2 ppEnum) {
            ppEnum = new EnumDebugModules(Items) { Index = Index };
            return VSConstants.S_OK;
        }
    }

    public class EnumDebugThreads : ComEnumWithCount<IDebugThread2>, IEnumDebugThreads2 {
        public EnumDebugThreads(IEnumerable<IDebugThread2> items) : base(items) {
        }

        public int Clone(out IEnumDebugThreads2 ppEnum) {
            ppEnum = new EnumDebugThreads(Items) { Index = Index };
            return VSConstants.S_OK;
        }
    }

    public class EnumDebugPrograms : ComEnumWithCount<IDebugProgram2>, IEnumDebugPrograms2 {
        public EnumDebugPrograms(IEnumerable<IDebugProgram2> items) : base(items) {
        }

        public int Clone(out IEnumDebugPrograms2 ppEnum) {
            ppEnum = new EnumDebugPrograms(Items) { Index = Index };
            return VSConstants.S_OK;
        }
    }

    /// <summary>
    /// FRAMEINFO is a value type, so frames land in the caller's array as copies, and changing one
    /// doesn't change the enumerator's item.
    /// </summary>
    public class EnumDebugFrameInfo : ComEnumWithCount<FRAMEINFO>, IEnumDebugFrameInfo2 {
        public EnumDebugFrameInfo(IEnumerable<FRAMEINFO> items) : base(items) {
        }

        public int Clone(out IEnumDebugFrameInfo2 ppEnum) {
            ppEnum = new EnumDebugFrameInfo(Items) { Index = Index };
            return VSConstants.S_OK;
        }
    }

    /// <summary>
    /// IEnumDebugPropertyInfo2.Next takes the fetched count as out, not ref.
    /// </summary>
    public class EnumDebugPropertyInfo : ComEnumWithCount<DEBUG_PROPERTY_INFO>, IEnumDebugPropertyInfo2 {
        /// <summary>
        /// DEBUG_PROPERTY_INFO is also a value type, so the same copying holds here.
        /// </summary>
        public EnumDebugPropertyInfo(IEnumerable<DEBUG_PROPERTY_INFO> items) : base(items) {
        }

        /// <summary>
        /// This replaces the base Next because IEnumDebugPropertyInfo2 declares the fetched count
        /// as an out parameter.
        /// </summary>
        public int Next(uint celt, DEBUG_PROPERTY_INFO[] rgelt, out uint pceltFetched) {
            // An out parameter must be assigned before it can be passed by ref, so it starts at
            // zero. The base Next then fills it in, and its result code is returned unchanged.
            pceltFetched = 0;
            return base.Next(celt, rgelt, ref pceltFetched);
        }

        public int Clone(out IEnumDebugPropertyInfo2 ppEnum) {
            ppEnum = new EnumDebugPropertyInfo(Items) { Index = Index };
            return VSConstants.S_OK;
        }
    }
}
