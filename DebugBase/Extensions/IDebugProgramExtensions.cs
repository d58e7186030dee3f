using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

//this represents an executable file in memory

namespace DebugBase.Extensions {
	/// <summary>
	/// Wraps IDebugProgram2 calls so a failing HRESULT throws.
	/// </summary>
	public static class IDebugProgramExtensions {
		public static String GetName(this IDebugProgram2 program)
		{
			String name;
			ErrorHandler.ThrowOnFailure(program.GetName(out name));
			return name;
		}

		public static IDebugProcess2 GetProcess(this IDebugProgram2 program)
		{
			IDebugProcess2 process;
			ErrorHandler.ThrowOnFailure(program.GetProcess(out process));
			return process;
		}

		//this returns a seq of the dlls being executed
		//each one may have symbols loaded or not
		public static IEnumerable<IDebugModule2> GetModules(this IDebugProgram2 program)
		{
			// Enumeration is lazy: this call and any failure happen on first iteration, not when
			// GetModules is called.
			ErrorHandler.ThrowOnFailure(program.EnumModules(out var iem));
			IDebugModule2[] modules = new IDebugModule2[1];

			while (true) {
				uint count = 0;
				// Any S_FALSE ends the loop after yielding what came with it; other failures
				// throw.
				int hr = iem.Next((uint)modules.Length, modules, ref count);
				ErrorHandler.ThrowOnFailure(hr);
				for (int i = 0; i < count; ++i)
					yield return modules[i];

				if (hr == VSConstants.S_FALSE)
					break;
			}
		}

		//returns seq of code paths (not slices of a DLL or line or file)
		public static IEnumerable<IDebugThread2> GetThreads(this IDebugProgram2 program)
		{
			// Same fetch loop as GetModules, with a one-slot buffer reused on each Next call.
			ErrorHandler.ThrowOnFailure(program.EnumThreads(out var iet));
			IDebugThread2[] threads = new IDebugThread2[1];

			while (true) {
				uint count = 0;
				int hr = iet.Next((uint)threads.Length, threads, ref count);
				ErrorHandler.ThrowOnFailure(hr);
				for (int i = 0; i < count; ++i)
					yield return threads[i];

				if (hr == VSConstants.S_FALSE)
					break;
			}
		}
	}
}
