/*
 * Debug event reporting that a bound breakpoint was unbound. It carries the breakpoint and the
 * reason, and returns both through the IDebugBreakpointUnboundEvent2 getters.
 */
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase
{
    public class DebugBreakpointUnboundEvent : DebugEventBase, IDebugBreakpointUnboundEvent2
    {
        /// <summary>
        /// The base constructor receives the same event interface type that this class implements.
        /// </summary>
        public DebugBreakpointUnboundEvent(IDebugBoundBreakpoint2 breakpoint, enum_BP_UNBOUND_REASON reason)
            : base(typeof(IDebugBreakpointUnboundEvent2))
        {
            Breakpoint = breakpoint;
            Reason = reason;
        }

        public IDebugBoundBreakpoint2 Breakpoint
        {
            get;
            set;
        }

        public enum_BP_UNBOUND_REASON Reason
        {
            get;
            set;
        }

        public int GetBreakpoint(out IDebugBoundBreakpoint2 ppBP)
        {
            ppBP = Breakpoint;
            // With no breakpoint set, the out value is null and the call returns E_FAIL.
            if (ppBP == null)
            {
                return HRResult.E_FAIL;
            }
            return HRResult.S_OK;
        }

        public int GetReason(enum_BP_UNBOUND_REASON[] pdwUnboundReason)
        {
            // The caller supplies an array to receive the reason in its first element; a null or
            // empty array gives E_INVALIDARG.
            if (pdwUnboundReason == null || pdwUnboundReason.Length < 1)
            {
                return HRResult.E_INVALIDARG;
            }
            pdwUnboundReason[0] = Reason;
            return HRResult.S_OK;
        }
    }
}
