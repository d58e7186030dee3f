/*
 * Signals that a step finished: the parameterless form marks it as a synchronous stop, and the
 * other form takes attributes chosen by the caller.
 */
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugStepCompleteEvent : DebugEventBase, IDebugStepCompleteEvent2 {
        public DebugStepCompleteEvent() 
            : base(typeof(IDebugStepCompleteEvent2), DebugEventAttributes.SyncStop) {
        }

        public DebugStepCompleteEvent(DebugEventAttributes attributes)
            : base(typeof(IDebugStepCompleteEvent2), attributes) {
        }
    }
}
