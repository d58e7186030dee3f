/*
 * A view of a function-offset breakpoint location. After checking the type, it reads a context
 * string from the first slot and a function position from the second.
 */
using System;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugBreakpointLocationCodeFunctionOffset : DebugBreakpointLocation {
        public DebugBreakpointLocationCodeFunctionOffset(BP_LOCATION location) {
            if (location.bpLocationType != (uint)Type) {
                throw new ArgumentException();
            }

            Context = ReadAsBSTR(ref location.unionmember1);
            // An object without the function-position interface yields null rather than an
            // exception.
            Position = ReadAsIUnknown(ref location.unionmember2) as IDebugFunctionPosition2;
        }

        public override enum_BP_LOCATION_TYPE Type {
            get {
                return enum_BP_LOCATION_TYPE.BPLT_CODE_FUNC_OFFSET;
            }
        }

        public string Context { get; set; }
        public IDebugFunctionPosition2 Position { get; set; }
    }
}
