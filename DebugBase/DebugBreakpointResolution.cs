/*
 * Describes where a breakpoint resolved and for which program and thread, answering the resolution
 * interface from three settable properties. GetResolutionInfo fills only the requested fields that
 * have a value and clears the flags of the rest. The returned dwFields therefore tells the caller
 * which fields are valid.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugBreakpointResolution : IDebugBreakpointResolution2 {
        public DebugBreakpointResolutionLocation Location { get; set; }
        public DebugProgram Program { get; set; }
        public DebugThread Thread { get; set; }

        public int GetBreakpointType(enum_BP_TYPE[] pBPType) {
            // A null or empty array throws, while a missing location returns E_FAIL and leaves the
            // array untouched.
            if (pBPType == null || pBPType.Length == 0) {
                throw new ArgumentException();
            }

            if (Location == null) {
                return VSConstants.E_FAIL;
            }

            pBPType[0] = (enum_BP_TYPE)Location.BreakpointType;
            return VSConstants.S_OK;
        }

        public int GetResolutionInfo(enum_BPRESI_FIELDS dwFields, BP_RESOLUTION_INFO[] pBPResolutionInfo) {
            if (pBPResolutionInfo == null || pBPResolutionInfo.Length == 0) {
                throw new ArgumentException();
            }

            if ((dwFields & enum_BPRESI_FIELDS.BPRESI_BPRESLOCATION) != 0) {
                if (Location != null) {
                    pBPResolutionInfo[0].bpResLocation.bpType = (uint)Location.BreakpointType;
                    Location.To_BP_RESOLUTION_LOCATION(out pBPResolutionInfo[0].bpResLocation);
                } else {
                    // Dropping the flag tells the caller that the location was not filled. For
                    // example, asking for location and program when only Program is set returns
                    // dwFields with just the program flag.
                    dwFields &= ~(enum_BPRESI_FIELDS.BPRESI_BPRESLOCATION);
                }
            }

            if ((dwFields & enum_BPRESI_FIELDS.BPRESI_PROGRAM) != 0) {
                if (Program != null) {
                    pBPResolutionInfo[0].pProgram = Program;
                } else {
                    dwFields &= ~(enum_BPRESI_FIELDS.BPRESI_PROGRAM);
                }
            }

            if ((dwFields & enum_BPRESI_FIELDS.BPRESI_THREAD) != 0) {
                if (Thread != null) {
                    pBPResolutionInfo[0].pThread = Thread;
                } else {
                    dwFields &= ~(enum_BPRESI_FIELDS.BPRESI_THREAD);
                }
            }

            // This is written last so that it reflects every flag cleared above. Flags the caller
            // passed that this method does not handle stay set.
            pBPResolutionInfo[0].dwFields = dwFields;

            return VSConstants.S_OK;
        }
    }
}
