/*
 * Holds the state of a bound breakpoint, which covers its resolution, owning pending breakpoint,
 * hit count, condition and pass count, and exposes it through the bound-breakpoint interface. The
 * public virtual Delete and Enable only change State and can be overridden. The explicit interface
 * methods guard them and the setters. Once State is deleted, every interface call except
 * GetPendingBreakpoint, GetState and SetTracepoint returns the deleted-breakpoint error instead of
 * acting.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugBoundBreakpoint : IDebugBoundBreakpoint2, IDebugBoundBreakpoint3 {
        /// <summary>
        /// The HRESULT that the interface methods return once State is BPS_DELETED.
        /// DebugBreakpointDeletedException uses the same value.
        /// </summary>
        private const int E_BP_DELETED = unchecked((int)0x80040060);

        public DebugBreakpointResolution Resolution { get; set; }
        public DebugPendingBreakpoint PendingBreakpoint { get; set; }
        public int HitCount { get; set; }
        public enum_BP_STATE State { get; set; }

        public DebugBreakpointCondition Condition { get; set; }
        public BP_PASSCOUNT PassCount { get; set; }

        /// <summary>
        /// The interface guards read State, so an override that does not set it would leave later
        /// calls accepted.
        /// </summary>
        public virtual void Delete() {
            State = enum_BP_STATE.BPS_DELETED;
        }

        public virtual void Enable(bool enabled) {
            State = enabled ? enum_BP_STATE.BPS_ENABLED : enum_BP_STATE.BPS_DISABLED;
        }

        /// <summary>
        /// A second delete returns the error instead of calling Delete again, so an override's
        /// cleanup runs at most once through this path.
        /// </summary>
        int IDebugBoundBreakpoint2.Delete() {
            if (State == enum_BP_STATE.BPS_DELETED) {
                return E_BP_DELETED;
            }

            Delete();
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Any nonzero fEnable counts as true, following COM BOOL.
        /// </summary>
        int IDebugBoundBreakpoint2.Enable(int fEnable) {
            if (State == enum_BP_STATE.BPS_DELETED) {
                return E_BP_DELETED;
            }

            Enable(fEnable != 0);
            return VSConstants.S_OK;
        }

        int IDebugBoundBreakpoint2.GetBreakpointResolution(out IDebugBreakpointResolution2 ppBPResolution) {
            // The out parameter is cleared first, so a deleted breakpoint hands back null along
            // with the error.
            ppBPResolution = null;

            if (State == enum_BP_STATE.BPS_DELETED) {
                return E_BP_DELETED;
            }

            ppBPResolution = Resolution;
            return VSConstants.S_OK;
        }

        int IDebugBoundBreakpoint2.GetHitCount(out uint pdwHitCount) {
            pdwHitCount = 0;

            if (State == enum_BP_STATE.BPS_DELETED) {
                return E_BP_DELETED;
            }

            // HitCount is stored as an int and cast to uint here, and SetHitCount casts the other
            // way. Values above int.MaxValue therefore come back with their bits unchanged.
            pdwHitCount = (uint)HitCount;
            return VSConstants.S_OK;
        }

        int IDebugBoundBreakpoint2.GetPendingBreakpoint(out IDebugPendingBreakpoint2 ppPendingBreakpoint) {
            ppPendingBreakpoint = PendingBreakpoint;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Only the first element is written, and a null or empty array gets E_INVALIDARG. This
        /// works even after deletion, so callers can see BPS_DELETED.
        /// </summary>
        int IDebugBoundBreakpoint2.GetState(enum_BP_STATE[] pState) {
            if (pState == null || pState.Length == 0) {
                return VSConstants.E_INVALIDARG;
            }

            pState[0] = State;
            return VSConstants.S_OK;
        }

        int IDebugBoundBreakpoint2.SetCondition(BP_CONDITION bpCondition) {
            if (State == enum_BP_STATE.BPS_DELETED) {
                return E_BP_DELETED;
            }

            Condition = new DebugBreakpointCondition(bpCondition);
            return VSConstants.S_OK;
        }

        int IDebugBoundBreakpoint2.SetHitCount(uint dwHitCount) {
            if (State == enum_BP_STATE.BPS_DELETED) {
                return E_BP_DELETED;
            }

            HitCount = (int)dwHitCount;
            return VSConstants.S_OK;
        }

        int IDebugBoundBreakpoint2.SetPassCount(BP_PASSCOUNT bpPassCount) {
            if (State == enum_BP_STATE.BPS_DELETED) {
                return E_BP_DELETED;
            }

            PassCount = bpPassCount;
            return VSConstants.S_OK;
        }

        public int SetTracepoint(string bpBstrTracepoint, enum_BP_FLAGS bpFlags) {
            return VSConstants.E_NOTIMPL;
        }
    }
}
