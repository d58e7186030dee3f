/*
 * Marks a debug event as a program-create event by passing its interface type, and optionally
 * attributes, to the DebugEventBase constructor.
 */
namespace DebugBase {
    using Microsoft.VisualStudio.Debugger.Interop;

    internal class DebugProgramCreateEvent : DebugEventBase, IDebugProgramCreateEvent2 {
        public DebugProgramCreateEvent() : base(typeof(IDebugProgramCreateEvent2)) { }
        public DebugProgramCreateEvent(DebugEventAttributes attributes)
            : base(typeof(IDebugProgramCreateEvent2), attributes) { }
    }
}
