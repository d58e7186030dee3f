/*
 * Holds a pending breakpoint's request and its enabled, deleted and virtualized flags, and exposes
 * them through the IDebugPendingBreakpoint2 and IDebugPendingBreakpoint3 COM interfaces. Derived
 * classes do the binding work in Bind and supply the bindable, bound and error breakpoint
 * collections; the interface methods wrap those collections in enumerators and return HRESULT
 * codes. Every IDebugPendingBreakpoint3 method forwards to its IDebugPendingBreakpoint2
 * counterpart, so the behaviour lives in one place. Once Delete has run, State reports
 * PBPS_DELETED, and Enable, a second Delete, Virtualize and both enumeration calls throw
 * DebugBreakpointDeletedException.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase
{
    /// <summary>
    /// Abstract base for one breakpoint request; a derived class must implement Bind and normally
    /// overrides the collection properties to report what the binding produced.
    /// </summary>
    public abstract class DebugPendingBreakpoint : IDebugPendingBreakpoint3
    {
        /// <summary>
        /// Starts false, so a new breakpoint reports PBPS_DISABLED until Enable is called with a
        /// nonzero value.
        /// </summary>
        private bool _enabled;
        /// <summary>
        /// Set once by Delete and never cleared; it takes priority over _enabled in State and
        /// blocks later changes through Enable, Virtualize and Delete.
        /// </summary>
        private bool _deleted;

        #region Ctors

        /// <summary>
        /// Creates a new DebugPendingBreakpoint object.
        /// </summary>
        /// <param name="request">The breakpoint request object.</param>
        public DebugPendingBreakpoint(IDebugBreakpointRequest2 request)
        {
            // Stored as given, null included, and handed back unchanged by GetBreakpointRequest.
            this.Request = request;
        }

        #endregion

        #region Public Members

        public IDebugBreakpointRequest2 Request { get; private set; }

        /// <summary>
        /// Gets or sets a value that determines if the pending breakpoint is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            private set
            {
                // Checked before the write, so a deleted breakpoint keeps its last enabled value
                // and cannot be switched back on.
                if (_deleted)
                {
                    throw new DebugBreakpointDeletedException();
                }
                else
                {
                    _enabled = value;
                }
            }
        }

        /// <summary>
        /// Gets the state of the pending breakpoint.
        /// </summary>
        public enum_PENDING_BP_STATE State
        {
            get
            {
                // Deleted wins over enabled: a breakpoint deleted while enabled reports
                // PBPS_DELETED, not PBPS_ENABLED.
                if (_deleted)
                {
                    return enum_PENDING_BP_STATE.PBPS_DELETED;
                }

                if (_enabled)
                {
                    return enum_PENDING_BP_STATE.PBPS_ENABLED;
                }
                else
                {
                    return enum_PENDING_BP_STATE.PBPS_DISABLED;
                }
            }
        }

        /// <summary>
        /// Gets a value that determines if binding is virtualized.
        /// </summary>
        public bool Virtualized { get; private set; }

        /// <summary>
        /// When implemented in a derived class, gets the collection of breakpoints which can actually be bound.
        /// </summary>
        public virtual IEnumerable<IDebugErrorBreakpoint2> CanBind
        {
            get
            {
                // The null default means there is no bindable-error sequence, so the CanBind
                // interface method leaves its output null and returns S_OK.
                return null;
            }
        }

        /// <summary>
        /// When implemented in a derived class, gets the collection of breakpoints which are already bound.
        /// </summary>
        public virtual IEnumerable<IDebugBoundBreakpoint2> BoundBreakpoints
        {
            get
            {
                // An empty iterator rather than null, so EnumBoundBreakpoints gives an empty
                // enumerator with S_OK by default; only an override that returns null produces
                // E_FAIL.
                yield break;
            }
        }

        /// <summary>
        /// When implemented in a derived class, gets the collection of breakpoints which currently have errors.
        /// </summary>
        public virtual IEnumerable<IDebugErrorBreakpoint2> ErrorBreakpoints
        {
            get
            {
                // Same empty default as BoundBreakpoints, feeding EnumErrorBreakpoints.
                yield break;
            }
        }

        #region Methods

        /// <summary>
        /// When overridden in a derived class, binds the pending breakpoint.
        /// </summary>
        public abstract void Bind();

        /// <summary>
        /// Deletes the pending breakpoint.
        /// </summary>
        /// <remarks>
        /// The derived class is responsible for deleting any existing bound or error breakpoints, as
        /// well as unregistering from any engine, code context or module load events.
        /// </remarks>
        public virtual void Delete()
        {
            // A second call throws instead of being ignored, and the interface wrapper has no
            // catch, so the exception leaves Delete rather than an HRESULT.
            if (_deleted)
            {
                throw new DebugBreakpointDeletedException();
            }

            _deleted = true;
        }

        #region IDebugPendingBreakpoint2 Implementation.

        int IDebugPendingBreakpoint2.Bind()
        {
            // Exceptions from the derived Bind are not caught here, so S_OK is returned only when
            // that call completes.
            this.Bind();
            return VSConstants.S_OK;
        }

        int IDebugPendingBreakpoint2.CanBind(out IEnumDebugErrorBreakpoints2 ppErrorEnum)
        {
            ppErrorEnum = null;
            // With the default null property no enumerator is created and the result is S_OK with
            // a null output; any non-null sequence, even an empty one, produces an enumerator and
            // S_FALSE.
            if (this.CanBind != null)
            {
                ppErrorEnum = new EnumDebugErrorBreakpoints(this.CanBind);
            }

            if (ppErrorEnum != null)
            {
                return VSConstants.S_FALSE;
            }

            return VSConstants.S_OK;
        }

        int IDebugPendingBreakpoint2.Delete()
        {
            this.Delete();
            return VSConstants.S_OK;
        }

        int IDebugPendingBreakpoint2.Enable(int fEnable)
        {
            // Any nonzero value enables, so fEnable of 1 or -1 both give true; the private setter
            // throws if the breakpoint was already deleted.
            this.Enabled = (fEnable != 0);
            return VSConstants.S_OK;
        }

        int IDebugPendingBreakpoint2.EnumBoundBreakpoints(out IEnumDebugBoundBreakpoints2 ppEnum)
        {
            // Checked before the out parameter is assigned, so a deleted breakpoint ends the call
            // with an exception and no HRESULT.
            if (this._deleted)
            {
                throw new DebugBreakpointDeletedException();
            }

            ppEnum = null;
            var boundBreakpoints = this.BoundBreakpoints;
            if (boundBreakpoints == null)
            {
                return VSConstants.E_FAIL;
            }

            ppEnum = new EnumDebugBoundBreakpoints(boundBreakpoints);
            return VSConstants.S_OK;
        }

        int IDebugPendingBreakpoint2.EnumErrorBreakpoints(enum_BP_ERROR_TYPE bpErrorType, out IEnumDebugErrorBreakpoints2 ppEnum)
        {
            if (this._deleted)
            {
                throw new DebugBreakpointDeletedException();
            }

            ppEnum = null;
            var errorBreakpoints = this.ErrorBreakpoints;
            if (errorBreakpoints == null)
            {
                return VSConstants.E_FAIL;
            }

            ppEnum = new EnumDebugErrorBreakpoints(errorBreakpoints);
            return VSConstants.S_OK;
        }

        int IDebugPendingBreakpoint2.GetBreakpointRequest(out IDebugBreakpointRequest2 ppBPRequest)
        {
            ppBPRequest = this.Request;
            return VSConstants.S_OK;
        }

        int IDebugPendingBreakpoint2.GetState(PENDING_BP_STATE_INFO[] pState)
        {
            // Only the first element is filled, so a one-element array is enough; a null or empty
            // array gives E_INVALIDARG before anything is written.
            if (pState == null || pState.Length == 0)
            {
                return VSConstants.E_INVALIDARG;
            }

            // PBPSF_NONE is the empty flags value, used when the breakpoint is not
            // virtualized.
            pState[0].Flags = this.Virtualized ? enum_PENDING_BP_STATE_FLAGS.PBPSF_VIRTUALIZED : enum_PENDING_BP_STATE_FLAGS.PBPSF_NONE;
            pState[0].state = this.State;
            return VSConstants.S_OK;
        }

        int IDebugPendingBreakpoint2.SetCondition(BP_CONDITION bpCondition)
        {
            // Conditions and pass counts are not supported by this base, so callers get E_NOTIMPL
            // for both.
            return VSConstants.E_NOTIMPL;
        }

        int IDebugPendingBreakpoint2.SetPassCount(BP_PASSCOUNT bpPassCount)
        {
            return VSConstants.E_NOTIMPL;
        }

        int IDebugPendingBreakpoint2.Virtualize(int fVirtualize)
        {
            // The Virtualized setter has no guard of its own, unlike Enabled, so the deleted check
            // is made here.
            if (this._deleted)
            {
                throw new DebugBreakpointDeletedException();
            }

            // Any nonzero value sets the flag; it affects only the flags GetState reports,
            // PBPSF_VIRTUALIZED instead of PBPSF_NONE.
            this.Virtualized = (fVirtualize != 0);
            return VSConstants.S_OK;
        }

        #endregion

        #region IDebugPendingBreakpoint3 Implementation.
        int IDebugPendingBreakpoint3.GetErrorResolutionInfo(enum_BPERESI_FIELDS dwFields, BP_ERROR_RESOLUTION_INFO[] pErrorResolutionInfo)
        {
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// Each IDebugPendingBreakpoint3 member casts to IDebugPendingBreakpoint2 because
        /// explicitly implemented interface members can only be reached through a reference of that
        /// interface type.
        /// </summary>
        int IDebugPendingBreakpoint3.Bind()
        {
            return (this as IDebugPendingBreakpoint2).Bind();
        }

        int IDebugPendingBreakpoint3.CanBind(out IEnumDebugErrorBreakpoints2 ppErrorEnum)
        {
            return (this as IDebugPendingBreakpoint2).CanBind(out ppErrorEnum);
        }

        int IDebugPendingBreakpoint3.Delete()
        {
            return (this as IDebugPendingBreakpoint2).Delete();
        }

        int IDebugPendingBreakpoint3.Enable(int fEnable)
        {
            return (this as IDebugPendingBreakpoint2).Enable(fEnable);
        }

        int IDebugPendingBreakpoint3.EnumBoundBreakpoints(out IEnumDebugBoundBreakpoints2 ppEnum)
        {
            return (this as IDebugPendingBreakpoint2).EnumBoundBreakpoints(out ppEnum);
        }

        int IDebugPendingBreakpoint3.EnumErrorBreakpoints(enum_BP_ERROR_TYPE bpErrorType, out IEnumDebugErrorBreakpoints2 ppEnum)
        {
            return (this as IDebugPendingBreakpoint2).EnumErrorBreakpoints(bpErrorType, out ppEnum);
        }

        int IDebugPendingBreakpoint3.GetBreakpointRequest(out IDebugBreakpointRequest2 ppBPRequest)
        {
            return (this as IDebugPendingBreakpoint2).GetBreakpointRequest(out ppBPRequest);
        }

        int IDebugPendingBreakpoint3.GetState(PENDING_BP_STATE_INFO[] pState)
        {
            return (this as IDebugPendingBreakpoint2).GetState(pState);
        }

        int IDebugPendingBreakpoint3.SetCondition(BP_CONDITION bpCondition)
        {
            return (this as IDebugPendingBreakpoint2).SetCondition(bpCondition);
        }

        int IDebugPendingBreakpoint3.SetPassCount(BP_PASSCOUNT bpPassCount)
        {
            return (this as IDebugPendingBreakpoint2).SetPassCount(bpPassCount);
        }

        int IDebugPendingBreakpoint3.Virtualize(int fVirtualize)
        {
            return (this as IDebugPendingBreakpoint2).Virtualize(fVirtualize);
        }
        #endregion
        #endregion
        #endregion
    }
}
