/*
 * An event reporting that a pending breakpoint has been bound. It holds the pending breakpoint and
 * the bound breakpoints and hands them out through the interface getters. The single-breakpoint
 * constructor wraps its argument in a one-element array and delegates to the sequence constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugBreakpointBoundEvent : DebugEventBase, IDebugBreakpointBoundEvent2 {
        public DebugBreakpointBoundEvent() : base(typeof(IDebugBreakpointBoundEvent2)) {
        }

        public DebugBreakpointBoundEvent(IDebugPendingBreakpoint2 pendingBreakpoint, IDebugBoundBreakpoint2 boundBreakpoint)
            : this(pendingBreakpoint, new[] { boundBreakpoint }) {
        }

        public DebugBreakpointBoundEvent(IDebugPendingBreakpoint2 pendingBreakpoint, IEnumerable<IDebugBoundBreakpoint2> breakpoints)
            : base(typeof(IDebugBreakpointBoundEvent2)) {
            PendingBreakpoint = pendingBreakpoint;
            BoundBreakpoints = breakpoints;
        }

        public IEnumerable<IDebugBoundBreakpoint2> BoundBreakpoints { get; set; }
        public IDebugPendingBreakpoint2 PendingBreakpoint { get; set; }

        public int EnumBoundBreakpoints(out IEnumDebugBoundBreakpoints2 ppEnum) {
            // A new enumerator over the bound breakpoints is created on each call. A null
            // BoundBreakpoints makes Cast throw.
            ppEnum = new EnumDebugBoundBreakpoints(BoundBreakpoints.Cast<IDebugBoundBreakpoint2>());
            return (ppEnum == null) ? VSConstants.E_FAIL : VSConstants.S_OK;
        }

        public int GetPendingBreakpoint(out IDebugPendingBreakpoint2 ppPendingBP) {
            // Returns E_FAIL with a null out value when no pending breakpoint was set, as happens
            // with the parameterless constructor.
            ppPendingBP = PendingBreakpoint;
            return (ppPendingBP == null) ? VSConstants.E_FAIL : VSConstants.S_OK;
        }
    }
}
