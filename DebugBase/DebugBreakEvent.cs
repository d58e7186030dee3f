/*
 * A break event that defaults to a synchronous stop, with a second constructor for callers that
 * choose other event attributes.
 */
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugBreakEvent : DebugEventBase, IDebugBreakEvent2 {
        public DebugBreakEvent() : base(typeof(IDebugBreakEvent2), DebugEventAttributes.SyncStop) {
        }

        public DebugBreakEvent(DebugEventAttributes attributes) : base(typeof(IDebugBreakEvent2), attributes) {
        }
    }
}
