/*
 * Each On helper builds one event object and routes it through Event, which passes the event's
 * GUID and attributes to the callback and throws when the callback returns a failing HRESULT.
 * Program-level helpers take the program as an argument. Thread-level ones find it from the
 * thread, and expression completion takes both from the frame's thread.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase.Extensions {
	/// <summary>
	/// Raises debug events on an IDebugEventCallback2. The process is left null, as engines pass
	/// it; the program of a thread event is the thread's own.
	/// </summary>
	public static class IDebugEventCallbackExtensions {
		public static void Event(this IDebugEventCallback2 callback, IDebugEngine2 engine, IDebugProgram2 program, IDebugThread2 thread, DebugEventBase ev) {
			// Copied to a local because the callback takes riid by ref, and a property can't be
			// passed by ref.
			Guid riid = ev.EventGuid;
			ErrorHandler.ThrowOnFailure(callback.Event(engine, null, program, thread, ev, ref riid, (uint)ev.Attributes));
		}

		public static void OnDebugEngineCreated(this IDebugEventCallback2 callback, IDebugEngine2 engine) {
			// Engine creation carries no program and no thread.
			callback.Event(engine, null, null, new DebugEngineCreateEvent(engine));
		}

		public static void OnProgramCreate(this IDebugEventCallback2 callback, IDebugEngine2 engine, IDebugProgram2 program) {
			callback.Event(engine, program, null, new DebugProgramCreateEvent());
		}

		public static void OnLoadComplete(this IDebugEventCallback2 callback, IDebugEngine2 engine, IDebugProgram2 program) {
			callback.Event(engine, program, null, new DebugLoadCompleteEvent());
		}

		public static void OnProgramDestroy(this IDebugEventCallback2 callback, IDebugEngine2 engine, IDebugProgram2 program) {
			callback.Event(engine, program, null, new DebugProgramDestroyEvent());
		}

		public static void OnThreadCreate(this IDebugEventCallback2 callback, IDebugEngine2 engine, IDebugThread2 thread) {
			callback.Event(engine, thread.GetProgram(), thread, new DebugThreadCreateEvent());
		}

		public static void OnThreadDestroy(this IDebugEventCallback2 callback, IDebugEngine2 engine, IDebugThread2 thread, int exitCode) {
			callback.Event(engine, thread.GetProgram(), thread, new DebugThreadDestroyEvent(exitCode));
		}

		public static void OnThreadNameChanged(this IDebugEventCallback2 callback, IDebugEngine2 engine, IDebugThread2 thread) {
			callback.Event(engine, thread.GetProgram(), thread, new DebugThreadNameChangedEvent());
		}

		public static void OnExpressionEvaluationComplete(this IDebugEventCallback2 callback, IDebugEngine2 engine, IDebugStackFrame2 frame, IDebugExpression2 expression, IDebugProperty2 result) {
			// The frame decides the thread, and the thread decides the program the event reports.
			IDebugThread2 thread = frame.GetThread();
			callback.Event(engine, thread.GetProgram(), thread, new DebugExpressionEvaluationCompleteEvent(expression, result));
		}

		/// <summary>
		/// Unlike the other helpers, this one takes the breakpoint before the engine.
		/// </summary>
		public static void OnBreakpointError(this IDebugEventCallback2 callback, IDebugErrorBreakpoint2 breakpoint, IDebugEngine2 engine, IDebugProgram2 program) {
			callback.Event(engine, program, null, new DebugBreakpointErrorEvent(breakpoint));
		}
	}
}
