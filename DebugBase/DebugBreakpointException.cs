/*
 * An exception that ties a failure to a pending breakpoint and a breakpoint error type. The
 * shorter constructors fill in a generic message and the general error type. The breakpoint and
 * the error type are read-only once set.
 */
using System;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugBreakpointException : Exception {
        private IDebugPendingBreakpoint2 _breakpoint;
        private enum_BP_ERROR_TYPE _errorType;

        public DebugBreakpointException(IDebugPendingBreakpoint2 breakpoint) : this(breakpoint, "Breakpoint Exception") { 
        }

        public DebugBreakpointException(IDebugPendingBreakpoint2 breakpoint, string message) : this(breakpoint, message, enum_BP_ERROR_TYPE.BPET_GENERAL_ERROR) { 
        }

        /// <summary>
        /// Both fields are set only here, so every constructor path ends with a breakpoint, which
        /// may be null, and an error type.
        /// </summary>
        public DebugBreakpointException(IDebugPendingBreakpoint2 breakpoint, string message, enum_BP_ERROR_TYPE errorType) : base(message) { 
            _breakpoint = breakpoint;
            _errorType = errorType;
        }

        public IDebugPendingBreakpoint2 Breakpoint {
            get {
                return _breakpoint;
            }
        }

        public enum_BP_ERROR_TYPE ErrorType {
            get {
                return _errorType;
            }
        }
    }
}
