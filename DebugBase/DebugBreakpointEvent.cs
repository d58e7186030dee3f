/*
 * An event raised when bound breakpoints are hit, defaulting to a synchronous stop. It keeps the
 * breakpoint sequence and creates an enumerator over it when asked.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugBreakpointEvent : DebugEventBase, IDebugBreakpointEvent2 {
        public DebugBreakpointEvent(IEnumerable<IDebugBoundBreakpoint2> breakpoints) : this(breakpoints, DebugEventAttributes.SyncStop) {
        }

        public DebugBreakpointEvent(IEnumerable<IDebugBoundBreakpoint2> breakpoints, DebugEventAttributes attributes) : base(typeof(IDebugBreakpointEvent2), attributes) {
            Breakpoints = breakpoints;
        }

        public IEnumerable<IDebugBoundBreakpoint2> Breakpoints { get; private set; }

        #region IDebugBreakpointEvent2 Members
        int IDebugBreakpointEvent2.EnumBreakpoints(out IEnumDebugBoundBreakpoints2 ppEnum) {
            // ppEnum starts as null, so a null Breakpoints sequence, which the constructors
            // accept, returns E_FAIL instead of building an enumerator.
            ppEnum = null;
            if (Breakpoints != null) {
                ppEnum =  new EnumDebugBoundBreakpoints(Breakpoints);
            }
            return ppEnum == null ? VSConstants.E_FAIL : VSConstants.S_OK;
        }
        #endregion
    }
}
