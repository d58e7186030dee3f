using Microsoft.VisualStudio.Debugger.Interop;


namespace DebugBase {
    /// <summary>
    /// The DebugEntryPointEvent is sent by the debugger to indicate that a program
    /// has entered a runnable state.
    /// </summary>
    public class DebugEntryPointEvent : DebugEventBase, IDebugEntryPointEvent2 {
        /// <summary>
        /// Constructor
        /// </summary>
        public DebugEntryPointEvent()
            : base(typeof(IDebugEntryPointEvent2), DebugEventAttributes.SyncStop) {
            }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="attributes">Event flags</param>
        public DebugEntryPointEvent(DebugEventAttributes attributes)
            : base(typeof(IDebugEntryPointEvent2), attributes) {
            }
    }
}
