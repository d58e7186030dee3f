/*
 * Breakpoint event that carries the bound breakpoints involved and hands them to the debugger as
 * an enumerator. The second constructor also passes explicit event attributes to the base.
 */
namespace DebugBase
{
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.VisualStudio.Debugger.Interop;

    internal class DebugCodeBreakpointEvent : DebugEventBase, IDebugBreakpointEvent2
    {
        public DebugCodeBreakpointEvent(IEnumerable<IDebugBoundBreakpoint2> boundBreakpoints)
            : base(typeof(IDebugBreakpointEvent2))
        {
            BoundBreakpoints = boundBreakpoints;
        }

        public DebugCodeBreakpointEvent(IEnumerable<IDebugBoundBreakpoint2> boundBreakpoints, DebugEventAttributes attributes)
            : base(typeof(IDebugBreakpointEvent2), attributes)
        {
            BoundBreakpoints = boundBreakpoints;
        }

        public IEnumerable<IDebugBoundBreakpoint2> BoundBreakpoints
        {
            get;
            set;
        }

        #region IDebugBreakpointEvent2 Members

        public int EnumBreakpoints(out IEnumDebugBoundBreakpoints2 ppEnum)
        {
            // Each call builds a new enumerator over the current BoundBreakpoints. Cast leaves the
            // items unchanged since they already have that type, and it throws
            // ArgumentNullException if the sequence is null.
            ppEnum = new EnumDebugBoundBreakpoints(BoundBreakpoints.Cast<IDebugBoundBreakpoint2>());
            return HRResult.S_OK;
        }

        #endregion
    }
}
