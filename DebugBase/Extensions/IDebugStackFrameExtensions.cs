/*
 * Returns the thread from IDebugStackFrame2.GetThread, throwing through ErrorHandler on a failure
 * HRESULT.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase.Extensions {
	public static class IDebugStackFrameExtensions {
		public static IDebugThread2 GetThread(this IDebugStackFrame2 stackFrame)
		{
			IDebugThread2 thread;
			ErrorHandler.ThrowOnFailure(stackFrame.GetThread(out thread));
			return thread;
		}

	}
}
