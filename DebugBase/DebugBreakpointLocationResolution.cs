/*
 * A view of a breakpoint location given as an existing breakpoint resolution object, which is
 * taken from the first slot and exposed read-only.
 */
using System;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugBreakpointLocationResolution : DebugBreakpointLocation {
        private readonly IDebugBreakpointResolution2 _resolution;

        public DebugBreakpointLocationResolution(BP_LOCATION location) {
            if (location.bpLocationType != (uint)Type) {
                throw new ArgumentException();
            }

            // The native reference is released after wrapping, and an object that is not a
            // resolution gives null.
            _resolution = ReadAsIUnknown(ref location.unionmember1) as IDebugBreakpointResolution2;
        }

        public override enum_BP_LOCATION_TYPE Type {
            get {
                return enum_BP_LOCATION_TYPE.BPLT_RESOLUTION;
            }
        }

        public IDebugBreakpointResolution2 Resolution {
            get {
                return _resolution;
            }
        }
    }
}
