/*
 * The base for managed views of a breakpoint location struct. From_BP_LOCATION reads the location
 * type and builds the matching subclass. Each subclass constructor checks the type again and pulls
 * its fields out of the struct's untyped pointer slots through ReadAsBSTR and ReadAsIUnknown.
 * These helpers release the native string or interface reference after reading it.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public abstract class DebugBreakpointLocation {
        public static DebugBreakpointLocation From_BP_LOCATION(BP_LOCATION location) {
            switch ((enum_BP_LOCATION_TYPE)location.bpLocationType) {
                case enum_BP_LOCATION_TYPE.BPLT_CODE_FILE_LINE:
                    return new DebugBreakpointLocationCodeFileLine(location);
                case enum_BP_LOCATION_TYPE.BPLT_CODE_FUNC_OFFSET:
                    return new DebugBreakpointLocationCodeFunctionOffset(location);
                case enum_BP_LOCATION_TYPE.BPLT_CODE_CONTEXT:
                    return new DebugBreakpointLocationCodeContext(location);
                case enum_BP_LOCATION_TYPE.BPLT_CODE_STRING:
                    return new DebugBreakpointLocationCodeString(location);
                case enum_BP_LOCATION_TYPE.BPLT_CODE_ADDRESS:
                    return new DebugBreakpointLocationCodeAddress(location);
                case enum_BP_LOCATION_TYPE.BPLT_DATA_STRING:
                    return new DebugBreakpointLocationDataString(location);
                case enum_BP_LOCATION_TYPE.BPLT_RESOLUTION:
                    return new DebugBreakpointLocationResolution(location);
                default:
                    // A location type that has no subclass here throws ArgumentException.
                    throw new ArgumentException();
            }
        }

        public abstract enum_BP_LOCATION_TYPE Type { get; }

        /// <summary>
        /// Does nothing here, and it is virtual so that a subclass can write its fields back into a
        /// struct.
        /// </summary>
        public virtual void To_BP_LOCATION(ref BP_LOCATION location) {
        }

        /// <summary>
        /// Reads the BSTR as a managed string and frees it even if reading throws, so each pointer
        /// is consumed once. A zero pointer gives null.
        /// </summary>
        protected static string ReadAsBSTR(ref IntPtr ptr) {
            if (ptr == IntPtr.Zero) {
                return null;
            }

            try {
                return Marshal.PtrToStringBSTR(ptr);
            } finally {
                Marshal.FreeBSTR(ptr);
            }
        }

        /// <summary>
        /// Gets the runtime wrapper for the interface pointer and then releases the native
        /// reference, which leaves the wrapper as the holder. A zero pointer gives null.
        /// </summary>
        protected static object ReadAsIUnknown(ref IntPtr ptr) {
            if (ptr == IntPtr.Zero) {
                return null;
            }

            try {
                return Marshal.GetObjectForIUnknown(ptr);
            } finally {
                Marshal.Release(ptr);
            }
        }
    }
}
