/*
 * Wraps IDebugProcess2 out-parameter calls as extension methods that return the value and throw
 * through ErrorHandler.ThrowOnFailure on a failure HRESULT. GetPrograms lazily pages through the
 * process's program enumerator and yields each program.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase.Extensions {
	public static class IDebugProcessExtensions {
		public static string GetAttachedSessionName(this IDebugProcess2 process)	{
			string bname;
			ErrorHandler.ThrowOnFailure(process.GetAttachedSessionName(out bname));

			return bname;
		}

		public static string GetName(this IDebugProcess2 process, enum_GETNAME_TYPE type)	{
			string bname;	// process base name eg: Z:\foobar\bin\1.exe
			ErrorHandler.ThrowOnFailure(process.GetName(type, out bname));

			return bname;
		}

		public static IDebugPort2 GetPort(this IDebugProcess2 process) {
			IDebugPort2 port;
			ErrorHandler.ThrowOnFailure(process.GetPort(out port));
			return port;
		}

		public static Guid GetProcessId(this IDebugProcess2 process) {
			Guid id;
			ErrorHandler.ThrowOnFailure(process.GetProcessId(out id));
			return id;
		}

		public static AD_PROCESS_ID GetPhysicalProcessId(this IDebugProcess2 process) {
			// GetPhysicalProcessId fills a caller-supplied array, so a one-element array receives
			// the single id.
			AD_PROCESS_ID[] pid = new AD_PROCESS_ID[1];
			ErrorHandler.ThrowOnFailure(process.GetPhysicalProcessId(pid));
			return pid[0];
		}

		public static IDebugCoreServer2 GetServer(this IDebugProcess2 process) {
			IDebugCoreServer2 server;
			ErrorHandler.ThrowOnFailure(process.GetServer(out server));
			return server;
		}

		public static IEnumerable<IDebugProgram2> GetPrograms(this IDebugProcess2 process) {
			ErrorHandler.ThrowOnFailure(process.EnumPrograms(out var epg));
			// The buffer length sets the batch size, so Next fetches one program per call.
			var programs = new IDebugProgram2[1];

			while (true) {
				uint fetched = 0;
				// Next returns S_OK when it fills the buffer and S_FALSE when it fetches fewer; a
				// failure code throws on the next line.
				int hr = epg.Next((uint)programs.Length, programs, ref fetched);
				ErrorHandler.ThrowOnFailure(hr);
				// Items are yielded before the S_FALSE check, so a final short batch is not lost.
				for (int i = 0; i < fetched; ++i)
					yield return programs[i];

				if (hr == VSConstants.S_FALSE)
					break;
			}
		}
	}
}
