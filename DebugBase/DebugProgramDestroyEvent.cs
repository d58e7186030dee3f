/*
 * A program-destroy event that carries the program's exit code and reports it through
 * IDebugProgramDestroyEvent2; the parameterless constructor leaves the code at zero.
 */
namespace DebugBase {
    using System;
    using Microsoft.VisualStudio.Debugger.Interop;

    public class DebugProgramDestroyEvent : DebugEventBase, IDebugProgramDestroyEvent2 {
        public DebugProgramDestroyEvent() : base(typeof(IDebugProgramDestroyEvent2)) { }
        public DebugProgramDestroyEvent(Int32 exitCode) : base(typeof(IDebugProgramDestroyEvent2)) {
            ExitCode = exitCode;
        }
        public DebugProgramDestroyEvent(Int32 exitCode, DebugEventAttributes attributes)
            : base(typeof(IDebugProgramDestroyEvent2), attributes) {
            ExitCode = exitCode;
        }

        public Int32 ExitCode { get; set; }

        #region IDebugProgramDestroyEvent2

        int IDebugProgramDestroyEvent2.GetExitCode(out UInt32 pdwExit) {
            // unchecked reinterprets the bits instead of throwing, so an exit code of -1 comes out
            // as 4294967295.
            pdwExit = unchecked((UInt32)ExitCode);
            return NativeMethods.S_OK;
        }


        #endregion
    }
}
