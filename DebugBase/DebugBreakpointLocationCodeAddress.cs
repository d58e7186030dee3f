/*
 * A view of a code-address breakpoint location. It reads four BSTR slots from the struct in order
 * as the context, module URL, function name and address, and frees each one after reading it.
 */
using System;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugBreakpointLocationCodeAddress : DebugBreakpointLocation {
        public DebugBreakpointLocationCodeAddress(BP_LOCATION location) {
            // A struct of any other location type is rejected, so the slots are never read with
            // the wrong meaning.
            if (location.bpLocationType != (uint)Type) {
                throw new ArgumentException();
            }

            Context = ReadAsBSTR(ref location.unionmember1);
            ModuleUrl = ReadAsBSTR(ref location.unionmember2);
            FunctionName = ReadAsBSTR(ref location.unionmember3);
            Address = ReadAsBSTR(ref location.unionmember4);
        }

        public override enum_BP_LOCATION_TYPE Type {
            get {
                return enum_BP_LOCATION_TYPE.BPLT_CODE_ADDRESS;
            }
        }

        public string Context { get; set; }
        public string ModuleUrl { get; set; }
        public string FunctionName { get; set; }
        public string Address { get; set; }
    }
}
