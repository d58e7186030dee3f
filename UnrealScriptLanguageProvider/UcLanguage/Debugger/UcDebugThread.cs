/*
 * A debug thread whose state is kept locally: Resume and Suspend record running or stopped before
 * calling the base. Each frame enumeration builds UcStackFrame objects from the call stack of the
 * program's process's debugger interface.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
    using DebugBase;
    using Microsoft.VisualStudio.Debugger.Interop;
    using System.Collections.Generic;

    public class UcDebugThread : DebugThread
    {
        private enum_THREADSTATE _state;

        public UcDebugThread(DebugEventManager eventSink, IDebugProgram2 program, enum_THREADSTATE initialState)
            : base(eventSink, program, 1, "Main Thread")
        {
            _state = initialState;
        }

        public override enum_THREADSTATE State
        {
            get { return _state; }
        }

        public override void Resume()
        {
            // Set before base.Resume, so State already reports running while the base call runs.
            _state = enum_THREADSTATE.THREADSTATE_RUNNING;
            base.Resume();
        }

        public override void Suspend()
        {
            _state = enum_THREADSTATE.THREADSTATE_STOPPED;
            base.Suspend();
        }


        public UcProgram Program
        {
            get
            {
                // Throws InvalidCastException if the thread was created with a program that is not
                // a UcProgram.
                return (UcProgram)base.Program;
            }
        }

        public override IEnumerable<DebugStackFrame> EnumFrameInfo(enum_FRAMEINFO_FLAGS fieldSpec, uint radix)
        {
            // Because this is an iterator, the call stack is read when the frames are enumerated,
            // not when EnumFrameInfo is called.
            foreach (var frame in Program.Process.DebuggerInterface.CallStack)
            {
                yield return new UcStackFrame(this, frame._frameNumber, frame._text, frame._line, frame._position, frame._codeSize, frame._codeAddress);
            }
        }
    }
}
