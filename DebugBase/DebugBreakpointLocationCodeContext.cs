/*
 * A view of a breakpoint location given as a code context, which is read from the first pointer
 * slot after the location type is checked.
 */
using System;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugBreakpointLocationCodeContext : DebugBreakpointLocation {
        private readonly IDebugCodeContext2 _context;

        public DebugBreakpointLocationCodeContext(BP_LOCATION location) {
            if (location.bpLocationType != (uint)Type) {
                throw new ArgumentException();
            }

            // The as cast leaves the context null when the object lacks that interface, and the
            // native reference is released either way.
            _context = ReadAsIUnknown(ref location.unionmember1) as IDebugCodeContext2;
        }

        public override enum_BP_LOCATION_TYPE Type {
            get {
                return enum_BP_LOCATION_TYPE.BPLT_CODE_CONTEXT;
            }
        }

        public IDebugCodeContext2 Context {
            get {
                return _context;
            }
        }
    }
}
