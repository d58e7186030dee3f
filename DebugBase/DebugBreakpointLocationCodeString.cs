/*
 * A view of a breakpoint location given as code text, with a context string and a conditional
 * expression read from the first two slots.
 */
using System;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugBreakpointLocationCodeString : DebugBreakpointLocation {
        public DebugBreakpointLocationCodeString(BP_LOCATION location) {
            // The type is checked again here because the constructor is public and can be called
            // without going through From_BP_LOCATION.
            if (location.bpLocationType != (uint)Type) {
                throw new ArgumentException();
            }

            Context = ReadAsBSTR(ref location.unionmember1);
            ConditionalExpression = ReadAsBSTR(ref location.unionmember2);
        }

        public override enum_BP_LOCATION_TYPE Type {
            get {
                return enum_BP_LOCATION_TYPE.BPLT_CODE_STRING;
            }
        }

        public string Context { get; set; }
        public string ConditionalExpression { get; set; }
    }
}
