/*
 * A view of a file-and-line breakpoint location, with a context string from the first slot and a
 * document position from the second.
 */
using System;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugBreakpointLocationCodeFileLine : DebugBreakpointLocation {
        /// <summary>
        /// The parameterless constructor leaves both properties null for callers to fill in.
        /// </summary>
        public DebugBreakpointLocationCodeFileLine() {
        }

        public DebugBreakpointLocationCodeFileLine(BP_LOCATION location) {
            if (location.bpLocationType != (uint)Type) {
                throw new ArgumentException();
            }

            Context = ReadAsBSTR(ref location.unionmember1);
            // Position is null when the slot is zero or when the object is not a document
            // position.
            Position = ReadAsIUnknown(ref location.unionmember2) as IDebugDocumentPosition2;
        }

        public override enum_BP_LOCATION_TYPE Type {
            get {
                return enum_BP_LOCATION_TYPE.BPLT_CODE_FILE_LINE;
            }
        }

        public string Context { get; set; }
        public IDebugDocumentPosition2 Position { get; set; }
    }
}
