/*
 * Wraps IDebugThread2 out-parameter calls as extension methods that return the value and throw
 * through ErrorHandler.ThrowOnFailure on a failure HRESULT.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase.Extensions {
	public static class IDebugThreadExtensions {
		public static IDebugLogicalThread2 GetLogicalThread(this IDebugThread2 thread, IDebugStackFrame2 frame) {
			IDebugLogicalThread2 logicalThread;
			ErrorHandler.ThrowOnFailure(thread.GetLogicalThread(frame, out logicalThread));
			return logicalThread;
		}

		public static String GetName(this IDebugThread2 thread)
		{
			String name;
			ErrorHandler.ThrowOnFailure(thread.GetName(out name));
			return name;
		}

		public static IDebugProgram2 GetProgram(this IDebugThread2 thread)
		{
			IDebugProgram2 program;
			ErrorHandler.ThrowOnFailure(thread.GetProgram(out program));
			return program;
		}

		//bizarrely returns a 32-bit int
		public static int GetThreadId(this IDebugThread2 thread)
		{
			uint threadId;
			ErrorHandler.ThrowOnFailure(thread.GetThreadId(out threadId));
			// Outside a checked context the cast keeps the bits, so an id above int.MaxValue comes
			// back negative; for example, 0xFFFFFFFF becomes -1.
			return (int)threadId;
		}
	}
}
