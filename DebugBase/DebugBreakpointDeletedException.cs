/*
 * A COM exception that carries the same deleted-breakpoint HRESULT as DebugBoundBreakpoint, with a
 * fixed message.
 */
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class DebugBreakpointDeletedException : COMException {
        private const int E_BP_DELETED = unchecked((int)0x80040060);

        public DebugBreakpointDeletedException() : base("The breakpoint was deleted.", E_BP_DELETED) {
        }
    }
}
