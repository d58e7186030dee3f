using Microsoft.VisualStudio.Debugger.Interop;


namespace DebugBase {
    /// <summary>
    /// Represents a breakpoint error
    /// </summary>
    public class DebugErrorBreakpoint : IDebugErrorBreakpoint2 {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pendingBreakpoint">Pending breakpoint that represents this breakpoint</param>
        /// <param name="resolution">Error resolution for this error breakpoint</param>
        public DebugErrorBreakpoint(IDebugPendingBreakpoint2 pendingBreakpoint, IDebugErrorBreakpointResolution2 resolution) {
            // Either argument may be null. The matching getter then reports E_FAIL rather than
            // throwing.
            PendingBreakpoint = pendingBreakpoint;
            Resolution = resolution;
        }

        /// <summary>
        /// Gets or sets the pending breakpoint that represents this breakpoint
        /// </summary>
        public IDebugPendingBreakpoint2 PendingBreakpoint { get; set; }

        /// <summary>
        /// Gets or sets the error resolution for this error breakpoint
        /// </summary>
        public IDebugErrorBreakpointResolution2 Resolution { get; set; }

        /// <summary>
        /// Gets the error resolution for this error breakpoint
        /// </summary>
        /// <param name="ppErrorResolution">Gets the resolution</param>
        /// <returns>S_OK</returns>
        int IDebugErrorBreakpoint2.GetBreakpointResolution(out IDebugErrorBreakpointResolution2 ppErrorResolution) {
            // The out parameter is assigned before the check, so on E_FAIL the caller receives
            // null.
            ppErrorResolution = Resolution;
            if(ppErrorResolution == null)
                return DebugConstants.E_FAIL;
            return 0;
        }

        /// <summary>
        /// Gets the pending breakpoint that corresponds to this error breakpoint
        /// </summary>
        /// <param name="ppPendingBreakpoint">Gets the pending breakpoint</param>
        /// <returns>S_OK on success</returns>
        int IDebugErrorBreakpoint2.GetPendingBreakpoint(out IDebugPendingBreakpoint2 ppPendingBreakpoint) {
            // As with the resolution, a null pending breakpoint comes back as null together with
            // E_FAIL.
            ppPendingBreakpoint = PendingBreakpoint;
            if(ppPendingBreakpoint == null)
                return DebugConstants.E_FAIL;
            return 0;
        }
    }
}
