/*
 * A managed copy of a breakpoint condition. The constructor reads each field out of the interop
 * struct, and the explicit conversion builds a new struct from the properties, so a condition can
 * round-trip between the two forms.
 */
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugBreakpointCondition {

        public DebugBreakpointCondition() { }

        public DebugBreakpointCondition(BP_CONDITION condition) {
            Thread = condition.pThread;
            StyleCondition = condition.styleCondition;
            Context = condition.bstrContext;
            Condition = condition.bstrCondition;
            // nRadix is unsigned in the struct and signed here, and the conversion back casts it
            // again.
            Radix = (int)condition.nRadix;
        }

        /// <summary>
        /// A null condition throws on the first property read.
        /// </summary>
        public static explicit operator BP_CONDITION(DebugBreakpointCondition condition) {
            return new BP_CONDITION {
                pThread = condition.Thread,
                styleCondition = condition.StyleCondition,
                bstrContext = condition.Context,
                bstrCondition = condition.Condition,
                nRadix = (uint)condition.Radix
            };
        }

        public IDebugThread2 Thread { get; set; }
        public enum_BP_COND_STYLE StyleCondition { get; set; }
        public string Context { get; set; }
        public string Condition { get; set; }
        public int Radix { get; set; }
    }
}
