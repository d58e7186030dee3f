using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    /// <summary>
    /// Base of every debug event: the event interface's GUID (the riidEvent of
    /// IDebugEventCallback2.Event) and the event attributes, asynchronous unless given.
    /// </summary>
    public abstract class DebugEventBase : IDebugEvent2 {
        protected DebugEventBase(Type eventInterface)
            : this(eventInterface, DebugEventAttributes.Asynchronous) {
        }

        protected DebugEventBase(Type eventInterface, DebugEventAttributes attributes) {
            EventGuid = eventInterface.GUID;
            Attributes = attributes;
        }

        public Guid EventGuid { get; private set; }

        public DebugEventAttributes Attributes { get; private set; }

        public IDebugEngine2 Engine { get; set; }

        int IDebugEvent2.GetAttributes(out uint pdwAttrib) {
            pdwAttrib = (uint)Attributes;
            return VSConstants.S_OK;
        }
    }
}
