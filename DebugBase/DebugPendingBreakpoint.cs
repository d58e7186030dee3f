using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    /// <summary>
    /// Debuggers are required to implement breakpoints at least so that they are capable to get a callback when a 
    /// particular location is reached during a debug session. This class will be instantiated by a debug engine via 
    /// their implementation of debug framework's IDebugEngine2.CreatePendingBreakpoint method and it will subsequently 
    /// be used to resolve actual breakpoints that binds to the code as it is loaded in the debuggee process' memory 
    /// (all of which happens on ther IDebugEngine2.Attach call)
    /// </summary>
    public abstract class DebugPendingBreakpoint : IDebugPendingBreakpoint3 {
        /// <summary>
        /// A new breakpoint starts out disabled and not deleted, so State reports PBPS_DISABLED
        /// until Enable is called with a nonzero value.
        /// </summary>
        private bool _enabled = false;
        private bool _deleted = false;

        public DebugPendingBreakpoint(IDebugBreakpointRequest2 request) {
            // The request is kept for the lifetime of the breakpoint and is handed back unchanged
            // by GetBreakpointRequest.
            Request = request;
        }

        /// <summary>
        /// A reference to the breakpoint request passed to the <see cref="CreatePendingBreakpoint"/> method
        /// </summary>
        public IDebugBreakpointRequest2 Request { get; private set; }

        /// <summary>
        /// If false, this pending breakpoint has been disabled
        /// </summary>
        public bool Enabled {
            get { return _enabled; }
            private set {
                // Once deleted, the breakpoint cannot be enabled or disabled again. The exception
                // leaves the COM-visible Enable method instead of an HRESULT being returned.
                if (_deleted) {
                    throw new DebugBreakpointDeletedException();
                }
                _enabled = value;
            }
        }

        /// <summary>
        /// Specifies whether this pending breakpoint has been deleted, enabled or disabled.
        /// </summary>
        public enum_PENDING_BP_STATE State {
            get {
                // Deletion takes precedence. A breakpoint that was enabled and then deleted
                // reports PBPS_DELETED, and its _enabled flag is no longer observable through
                // State.
                if (_deleted) {
                    return enum_PENDING_BP_STATE.PBPS_DELETED;
                }
                return _enabled ? enum_PENDING_BP_STATE.PBPS_ENABLED : enum_PENDING_BP_STATE.PBPS_DISABLED;
            }
        }

        /// <summary>
        /// Specifies will tell the debugger to virtualize locations that cannot be bound yet
        /// </summary>
        public bool Virtualized { get; private set; }

        /// <summary>
        /// Binds this pending breakpoint to the given source code location.
        /// </summary>
        public abstract void Bind();

        /// <summary>
        /// This function returns a list of errors that will happen if this pending breakpoint was bound to the
        /// code by calling the <see cref="Bind"/> method. If null the breakpoint can be bound.
        /// </summary>
        public virtual IEnumerable<IDebugErrorBreakpoint2> CanBind { get { return null; } }

        /// <summary>
        /// Returns a list of bound breakpoints. If this property is not overriden, it will return an empty set.
        /// </summary>
        public virtual IEnumerable<IDebugBoundBreakpoint2> BoundBreakpoints { get { return new IDebugBoundBreakpoint2[0]; } }

        /// <summary>
        /// Returns a list of errors related to this pending breakpoint. If this property is not overriden, it 
        /// will return an empty set.
        /// </summary>
        public virtual IEnumerable<IDebugErrorBreakpoint2> ErrorBreakpoints { get { return new IDebugErrorBreakpoint2[0]; } }

        /// <summary>
        /// Removes this pending breakpoint
        /// </summary>
        public virtual void Delete() {
            // Deleting twice throws rather than being ignored, so callers must not call Delete on
            // a breakpoint that is already deleted.
            if (_deleted) {
                throw new DebugBreakpointDeletedException();
            }
            _deleted = true;
        }

        /// <summary>
        /// Binds this pending breakpoint to the given source code location. This method will call the <see cref="Bind"/> 
        /// method which needs to be overriden by derived pending breakpoints.
        /// </summary>
        /// <returns> S_OK on success.</returns>
        int IDebugPendingBreakpoint2.Bind() {
            // S_OK is returned whenever the override returns normally. Failures in a derived Bind
            // surface only as exceptions.
            Bind();
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Returns an enumerator that contains a list of errors that will happen if this pending breakpoint was bound to 
        /// the code by calling the <see cref="IDebugPendingBreakpoint2.Bind"/> method. Returns S_FALSE when such errors
        /// are returned and S_OK otherwise.
        /// </summary>
        /// <param name="ppErrorEnum">The returned enumerator</param>
        int IDebugPendingBreakpoint2.CanBind(out IEnumDebugErrorBreakpoints2 ppErrorEnum) {
            // The out parameter is cleared first so that the S_OK path hands back null.
            ppErrorEnum = null;
            var errors = CanBind;
            if (errors != null && errors.Any()) {
                ppErrorEnum = new EnumDebugErrorBreakpoints(errors);
            }
            // Only a non-empty error list gives S_FALSE. Null or an empty list yields S_OK with a
            // null enumerator.
            return (ppErrorEnum != null) ? VSConstants.S_FALSE : VSConstants.S_OK;
        }

        /// <summary>
        /// This method can be used to move the pending breakpoint to a deleted state without removing it from the
        /// pending breakpoint list.
        /// </summary>
        /// <returns> S_OK on success.</returns>
        int IDebugPendingBreakpoint2.Delete() {
            Delete();
            return VSConstants.S_OK;
        }

        /// <summary>
        /// If the <paramref name="fEnable"/> parameter is 1 this function will re-enable the pending breakpoint that may
        /// have be en disabled earlier. If <paramref name="fEnable"/> is 0 a previously enabled breakpoint will be disabled.
        /// </summary>
        /// <returns> S_OK on success.</returns>
        int IDebugPendingBreakpoint2.Enable(int fEnable) {
            // Any nonzero value enables the breakpoint, so both 1 and -1 mean enabled.
            Enabled = (fEnable != 0);
            return VSConstants.S_OK;
        }
        /// <summary>
        /// Returns a list of bound breakpoints by calling the <see cref="BoundBreakpoints"/>. If the property was
        /// not overriden the returned set will be empty.
        /// </summary>
        /// <param name="ppEnum">The returned enumerator</param>
        int IDebugPendingBreakpoint2.EnumBoundBreakpoints(out IEnumDebugBoundBreakpoints2 ppEnum) {
            // The check runs before ppEnum is assigned. A deleted breakpoint throws without
            // producing an enumerator.
            if (_deleted) {
                throw new DebugBreakpointDeletedException();
            }

            ppEnum = null;
            var bounds = BoundBreakpoints;

            // If an override returns null, the caller gets E_FAIL and a null enumerator rather
            // than an empty enumerator.
            if (bounds == null)
                return VSConstants.E_FAIL;

            ppEnum = new EnumDebugBoundBreakpoints(bounds);
            return VSConstants.S_OK;
        }
        /// <summary>
        /// Returns a list of errors by calling the <see cref="ErrorBreakpoints"/>. If the property was
        /// not overriden the returned set will be empty.
        /// </summary>
        /// <param name="ppEnum">The returned enumerator</param>
        int IDebugPendingBreakpoint2.EnumErrorBreakpoints(enum_BP_ERROR_TYPE bpErrorType, out IEnumDebugErrorBreakpoints2 ppEnum) {
            // As with bound breakpoints, deletion is checked before the out parameter is set.
            if (_deleted) {
                throw new DebugBreakpointDeletedException();
            }

            ppEnum = null;
            var errors = ErrorBreakpoints;

            // An override returning null gives E_FAIL. The default empty array gives S_OK with an
            // empty enumerator.
            if (errors == null)
                return VSConstants.E_FAIL;

            ppEnum = new EnumDebugErrorBreakpoints(errors);
            return VSConstants.S_OK;
        }
        /// <summary>
        /// Returns the breakpoint request passed to the <see cref="CreatePendingBreakpoint"/> method
        /// of the breakpoint manager.
        /// </summary>
        /// <remarks>
        /// For this function to be usefull the IDebugBreakpointRequest2 interface should also be implemented
        /// but this part can be left out for later when all that is implemented is enough to hit breakpoints.
        /// </remarks>
        /// <param name="ppBPRequest">The returned breakpoint request</param>
        int IDebugPendingBreakpoint2.GetBreakpointRequest(out IDebugBreakpointRequest2 ppBPRequest) {
            // The stored request is returned as is, including after the breakpoint has been
            // deleted.
            ppBPRequest = Request;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Fills the <paramref name="pState"/> parameter by setting the breakpoint state according to
        /// the debug engine's implementation of this <see cref="State"/> property and whetehr or not this breakpoint
        /// is being virtualized or not.
        /// </summary>
        /// <param name="pState">The breakpoint state</param>
        int IDebugPendingBreakpoint2.GetState(PENDING_BP_STATE_INFO[] pState) {
            // Only the first element of the caller's array is written. A null or zero-length array
            // is rejected before anything is read.
            if (pState == null || pState.Length == 0)
                return VSConstants.E_INVALIDARG;

            // When the breakpoint is not virtualized, Flags is set to zero, meaning no flags.
            pState[0].Flags = Virtualized ? enum_PENDING_BP_STATE_FLAGS.PBPSF_VIRTUALIZED : enum_PENDING_BP_STATE_FLAGS.PBPSF_NONE;
            pState[0].state = State;

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Sets condition on this pending breakpoint.
        /// </summary>
        /// <returns>E_NOTIMPL</returns>
        int IDebugPendingBreakpoint2.SetCondition(BP_CONDITION bpCondition) {
            // Conditions are not supported, so the condition is ignored and the caller is told so
            // through E_NOTIMPL.
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Sets pass count on this pending breakpoint.
        /// </summary>
        /// <returns>E_NOTIMPL</returns>
        int IDebugPendingBreakpoint2.SetPassCount(BP_PASSCOUNT bpPassCount) {
            // Pass counts are not supported either and are reported with E_NOTIMPL.
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Virtualizes this pending breakpoint. This causes it to be bound even if the code is not yet loaded
        /// into the debuggee process' memory.
        /// </summary>
        /// <returns>S_OK</returns>
        int IDebugPendingBreakpoint2.Virtualize(int fVirtualize) {
            // Virtualizing a deleted breakpoint throws, matching the behaviour of Enable and the
            // Enum methods.
            if (_deleted) {
                throw new DebugBreakpointDeletedException();
            }
            // Any nonzero value turns virtualization on. GetState then reports PBPSF_VIRTUALIZED.
            Virtualized = (fVirtualize != 0);
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        int IDebugPendingBreakpoint3.GetErrorResolutionInfo(enum_BPERESI_FIELDS dwFields, BP_ERROR_RESOLUTION_INFO[] pErrorResolutionInfo) {
            // Error resolution info is never filled in, and the caller's array is left untouched.
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// The IDebugPendingBreakpoint3 members all forward to the explicit
        /// IDebugPendingBreakpoint2 implementations, so callers using either interface see the same
        /// state and the same deleted checks.
        /// </summary>
        int IDebugPendingBreakpoint3.Bind() { return ((IDebugPendingBreakpoint2)this).Bind(); }
        int IDebugPendingBreakpoint3.CanBind(out IEnumDebugErrorBreakpoints2 ppErrorEnum) { return ((IDebugPendingBreakpoint2)this).CanBind(out ppErrorEnum); }
        int IDebugPendingBreakpoint3.Delete() { return ((IDebugPendingBreakpoint2)this).Delete(); }
        int IDebugPendingBreakpoint3.Enable(int fEnable) { return ((IDebugPendingBreakpoint2)this).Enable(fEnable); }
        int IDebugPendingBreakpoint3.EnumBoundBreakpoints(out IEnumDebugBoundBreakpoints2 ppEnum) { return ((IDebugPendingBreakpoint2)this).EnumBoundBreakpoints(out ppEnum); }
        int IDebugPendingBreakpoint3.EnumErrorBreakpoints(enum_BP_ERROR_TYPE bpErrorType, out IEnumDebugErrorBreakpoints2 ppEnum) { return ((IDebugPendingBreakpoint2)this).EnumErrorBreakpoints(bpErrorType, out ppEnum); }
        int IDebugPendingBreakpoint3.GetBreakpointRequest(out IDebugBreakpointRequest2 ppBPRequest) { return ((IDebugPendingBreakpoint2)this).GetBreakpointRequest(out ppBPRequest); }
        int IDebugPendingBreakpoint3.GetState(PENDING_BP_STATE_INFO[] pState) { return ((IDebugPendingBreakpoint2)this).GetState(pState); }
        int IDebugPendingBreakpoint3.SetCondition(BP_CONDITION bpCondition) { return ((IDebugPendingBreakpoint2)this).SetCondition(bpCondition); }
        int IDebugPendingBreakpoint3.SetPassCount(BP_PASSCOUNT bpPassCount) { return ((IDebugPendingBreakpoint2)this).SetPassCount(bpPassCount); }
        int IDebugPendingBreakpoint3.Virtualize(int fVirtualize) { return ((IDebugPendingBreakpoint2)this).Virtualize(fVirtualize); }
    }
}
