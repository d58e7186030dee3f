/*
 * Wraps the property holding a function's return value as a debug event; GetReturnValue hands out
 * that property and reports E_FAIL while it is null.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugReturnValueEvent : DebugEventBase, IDebugReturnValueEvent2 {
        public DebugReturnValueEvent(IDebugProperty2 value)
            : base(typeof(IDebugReturnValueEvent2)) {
            ReturnValue = value;
        }

        public DebugReturnValueEvent(IDebugProperty2 value, DebugEventAttributes attributes)
            : base(typeof(IDebugReturnValueEvent2), attributes) {
            ReturnValue = value;
        }

        /// <summary>
        /// This can be replaced after construction, so GetReturnValue returns whatever value is
        /// current.
        /// </summary>
        public IDebugProperty2 ReturnValue { get; set; }

        public int GetReturnValue(out IDebugProperty2 ppReturnValue) {
            ppReturnValue = ReturnValue;
            return ppReturnValue != null ? VSConstants.S_OK : VSConstants.E_FAIL;
        }
    }
}
