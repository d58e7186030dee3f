/*
 * A view of a data breakpoint location. It reads a thread from the first slot, context and data
 * expression strings from the next two, and an element count from the fourth.
 */
using System;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugBreakpointLocationDataString : DebugBreakpointLocation {
        public DebugBreakpointLocationDataString(BP_LOCATION location) {
            if (location.bpLocationType != (uint)Type) {
                throw new ArgumentException();
            }

            Thread = ReadAsIUnknown(ref location.unionmember1) as IDebugThread2;
            Context = ReadAsBSTR(ref location.unionmember2);
            DataExpression = ReadAsBSTR(ref location.unionmember3);
            // The fourth slot holds a number rather than a pointer, so it is converted directly
            // and nothing is freed. In a 64-bit process, ToInt32 throws if the value does not fit.
            ElementCount = location.unionmember4.ToInt32();
        }

        public override enum_BP_LOCATION_TYPE Type {
            get {
                return enum_BP_LOCATION_TYPE.BPLT_DATA_STRING;
            }
        }

        public IDebugThread2 Thread { get; set; }
        public string Context { get; set; }
        public string DataExpression { get; set; }
        public int ElementCount { get; set; }
    }
}
