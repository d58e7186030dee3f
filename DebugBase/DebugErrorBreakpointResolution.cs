using System;
using Microsoft.VisualStudio.Debugger.Interop;


namespace DebugBase {
    /// <summary>
    /// Holds the details of a breakpoint error that the debugger queries through
    /// IDebugErrorBreakpointResolution2. Every property can be set after construction.
    /// </summary>
    public class DebugErrorBreakpointResolution: IDebugErrorBreakpointResolution2 {
        public DebugErrorBreakpointResolution() {
            // Defaults to a code breakpoint with no error type until the caller sets these.
            BreakpointType = enum_BP_TYPE.BPT_CODE;
            ErrorType = enum_BP_ERROR_TYPE.BPET_NONE;
        }

        /// <summary>
        /// Gets or sets the type of breakpoint that generated the error
        /// </summary>
        public enum_BP_TYPE BreakpointType { get; set; }

        /// <summary>
        /// Gets or sets the type of breakpoint resolution error
        /// </summary>
        public enum_BP_ERROR_TYPE ErrorType { get; set; }

        /// <summary>
        /// Gets or sets the location where the breakpoint generated an error message
        /// </summary>
        public DebugBreakpointResolutionLocation Location { get; set; }

        /// <summary>
        /// Gets or sets the message associated with this error
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the program associated with this error breakpoint
        /// </summary>
        public IDebugProgram2 Program { get; set; }

        /// <summary>
        /// Gets or sets the thread associated with this error breakpoint
        /// </summary>
        public IDebugThread2 Thread { get; set; }

        /// <summary>
        /// Gets the array of breakpoint types
        /// </summary>
        /// <param name="pBPType">Gets the array of supported breakpoint types</param>
        /// <returns>S_OK on success</returns>
        /// <exception cref="ArgumentNullException"><paramref name="pBPType"/> is <c>null</c> or empty</exception>
        int IDebugErrorBreakpointResolution2.GetBreakpointType(enum_BP_TYPE[] pBPType) {
            // The caller must supply at least one element, and only element 0 is written. An empty
            // array also throws ArgumentNullException.
            if(pBPType == null || pBPType.Length == 0)
                throw new ArgumentNullException("pBPType");
            pBPType[0] = BreakpointType;
            return 0;
        }

        /// <summary>
        /// Gets information about the error and where it occurred
        /// </summary>
        /// <param name="dwFields">Requested information</param>
        /// <param name="pErrorResolutionInfo">Gets the resolved error information</param>
        /// <returns>On success, S_OK</returns>
        /// <exception cref="ArgumentNullException"><paramref name="pErrorResolutionInfo"/> is <c>null</c> or empty</exception>
        int IDebugErrorBreakpointResolution2.GetResolutionInfo(enum_BPERESI_FIELDS dwFields, BP_ERROR_RESOLUTION_INFO[] pErrorResolutionInfo) {
            if(pErrorResolutionInfo == null || pErrorResolutionInfo.Length == 0)
                throw new ArgumentNullException("pErrorResolutionInfo");

            // Collect the flags of the fields that were actually filled in
            enum_BPERESI_FIELDS flags = (enum_BPERESI_FIELDS)0;
            // A field is flagged only when it was requested and a value was actually supplied.
            if((dwFields & enum_BPERESI_FIELDS.BPERESI_BPRESLOCATION) == enum_BPERESI_FIELDS.BPERESI_BPRESLOCATION) {
                if(Location != null) {
                    BP_RESOLUTION_LOCATION location;
                    // The location is converted only when present. Otherwise bpResLocation keeps
                    // whatever the caller's array held.
                    Location.To_BP_RESOLUTION_LOCATION(out location);
                    pErrorResolutionInfo[0].bpResLocation = location;
                    flags |= enum_BPERESI_FIELDS.BPERESI_BPRESLOCATION;
                }
            }

            if((dwFields & enum_BPERESI_FIELDS.BPERESI_MESSAGE) == enum_BPERESI_FIELDS.BPERESI_MESSAGE) {
                // The message is copied even when null, but its flag is set only when non-null.
                // Callers should go by dwFields, not by the field itself. Program and Thread
                // follow the same rule.
                pErrorResolutionInfo[0].bstrMessage = this.Message;
                if(Message != null) {
                    flags |= enum_BPERESI_FIELDS.BPERESI_MESSAGE;
                }
            }
            if((dwFields & enum_BPERESI_FIELDS.BPERESI_PROGRAM) == enum_BPERESI_FIELDS.BPERESI_PROGRAM) {
                pErrorResolutionInfo[0].pProgram = this.Program;
                if(Program != null)
                    flags |= enum_BPERESI_FIELDS.BPERESI_PROGRAM;
            }
            if((dwFields & enum_BPERESI_FIELDS.BPERESI_THREAD) == enum_BPERESI_FIELDS.BPERESI_THREAD) {
                pErrorResolutionInfo[0].pThread = this.Thread;
                if(Thread != null)
                    flags |= enum_BPERESI_FIELDS.BPERESI_THREAD;
            }
            if((dwFields & enum_BPERESI_FIELDS.BPERESI_TYPE) == enum_BPERESI_FIELDS.BPERESI_TYPE) {
                // ErrorType cannot be null, so it is always flagged when requested, including
                // BPET_NONE.
                pErrorResolutionInfo[0].dwType = this.ErrorType;
                flags |= enum_BPERESI_FIELDS.BPERESI_TYPE;
            }

            // dwFields is replaced, not combined. For example, requesting MESSAGE|TYPE with
            // Message null yields TYPE alone.
            pErrorResolutionInfo[0].dwFields = flags;
            return 0;
        }
    }
}
