/*
 * Wraps IDebugPort2 out-parameter calls as extension methods that return the value and throw
 * through ErrorHandler.ThrowOnFailure on a failure HRESULT. GetProcesses is an iterator, so
 * EnumProcesses runs only when enumeration begins.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase.Extensions {
	public static class IDebugPortExtensions {
		public static IEnumerable<IDebugProcess2> GetProcesses (this IDebugPort2 port)
		{
			// One-slot buffer reused by every Next call; each process is yielded before the next
			// call overwrites the slot.
			IDebugProcess2[] processes = new IDebugProcess2[1];
			uint count = 0;
			IEnumDebugProcesses2 e;
			ErrorHandler.ThrowOnFailure(port.EnumProcesses(out e));

			// Any result other than S_OK ends the sequence without an exception, whether it is
			// S_FALSE at the end or a failure code.
			while (e.Next(1, processes, ref count) == VSConstants.S_OK)
				yield return processes[0];
		}

		public static Guid GetPortId(this IDebugPort2 port)
		{
			Guid p;
			ErrorHandler.ThrowOnFailure(port.GetPortId(out p));
			return p;
		}

		public static String GetPortName(this IDebugPort2 port)
		{
			String name;
			ErrorHandler.ThrowOnFailure(port.GetPortName(out name));
			return name;
		}

		public static IDebugPortRequest2 GetPortRequest(this IDebugPort2 port)
		{
			IDebugPortRequest2 request;
			ErrorHandler.ThrowOnFailure(port.GetPortRequest(out request));
			return request;
		}

		public static IDebugPortSupplier2 GetPortSupplier(this IDebugPort2 port)
		{
			IDebugPortSupplier2 supplier;
			ErrorHandler.ThrowOnFailure(port.GetPortSupplier(out supplier));
			return supplier;
		}

		public static IDebugProcess2 GetProcess(this IDebugPort2 port, AD_PROCESS_ID processId)
		{
			IDebugProcess2 process;
			ErrorHandler.ThrowOnFailure(port.GetProcess(processId, out process));
			return process;
		}
	}
}
