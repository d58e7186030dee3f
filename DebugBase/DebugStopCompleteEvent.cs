/*
 * Signals that a stop finished, using the base class's default attributes unless the caller
 * supplies its own.
 */
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugStopCompleteEvent : DebugEventBase, IDebugStopCompleteEvent2
    {
        public DebugStopCompleteEvent() : base(typeof(IDebugStopCompleteEvent2)) {
        }

        public DebugStopCompleteEvent(DebugEventAttributes attributes) : base(typeof(IDebugStopCompleteEvent2), attributes) {
        }
    }
}
