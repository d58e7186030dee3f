/*
 * An event reporting a breakpoint error, which stores the error breakpoint and returns it through
 * the interface method. One constructor uses the base class's default attributes, and the other
 * takes them explicitly.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugBreakpointErrorEvent : DebugEventBase, IDebugBreakpointErrorEvent2 {
        public DebugBreakpointErrorEvent(IDebugErrorBreakpoint2 breakpoint) : base(typeof(IDebugBreakpointErrorEvent2)) {
            Breakpoint = breakpoint;
        }

        public DebugBreakpointErrorEvent(IDebugErrorBreakpoint2 breakpoint, DebugEventAttributes attributes) : base(typeof(IDebugBreakpointErrorEvent2), attributes) {
            Breakpoint = breakpoint;
        }

        public IDebugErrorBreakpoint2 Breakpoint { get; set; }

        #region IDebugBreakpointErrorEvent2 Members

        /// <summary>
        /// This method is explicitly implemented, so callers reach it only through the interface. A
        /// null breakpoint yields E_FAIL.
        /// </summary>
        int IDebugBreakpointErrorEvent2.GetErrorBreakpoint(out IDebugErrorBreakpoint2 ppErrorBP) {
            ppErrorBP = Breakpoint;
            return ppErrorBP == null ? VSConstants.E_FAIL : VSConstants.S_OK;
        }

        #endregion
    }
}
