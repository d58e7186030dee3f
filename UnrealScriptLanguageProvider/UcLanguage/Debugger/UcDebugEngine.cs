/*
 * Debug engine that binds to an UnrealScript program and creates pending breakpoints for it.
 * Attach either takes over a program this engine launched or wraps a running process found by its
 * id, then asks that process to attach to the event manager. The bound program stays available
 * through Program, and any attach result other than Success throws an IOException.
 */
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using DebugBase;
using DebugBase.Extensions;
using Microsoft.VisualStudio.Debugger.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
	[ComVisible(true)]
	[Guid("07A9E1A4-F687-47e2-A1B0-DDC1031420E6")]
	public sealed class UcDebugEngine : DebugEngine
	{
		internal UcProgram Program
		{
			get { return _program; }
		}

		#region DebugEngine overrides

		public override bool Attach(IDebugProgram2 program, IDebugProgramNode2 programNode, DebugEventManager eventManager, enum_ATTACH_REASON reason)
		{
			DebugProcess process = null;

			// If it's a UcProgram then we launched and need to set the program.
			// Otherwise attaching so need to create a new program and ask the process to attach it.
			if(program is UcProgram)
			{
				_program = program as UcProgram;
				process = _program.Process;
			}
			else
			{
				// The debugger's physical process id becomes a System.Diagnostics.Process, and the
				// program of the new process object is the one this engine then serves.
				UcDebugProcess ucproc = new UcDebugProcess(Process.GetProcessById((int)program.GetProcess().GetPhysicalProcessId().dwProcessId), GetType().GUID, program.GetProcess().GetPort());
				_program = ucproc.Program as UcProgram;
				process = ucproc;
			}

			AttachError error = process.Attach(eventManager);
			if(error != AttachError.Success)
			{
				throw new IOException("Could not attach to process: " + error);
			}

			return false;
		}

		public override IDebugPendingBreakpoint2 CreatePendingBreakpoint(IDebugBreakpointRequest2 request)
		{
			return new UcPendingBreakpoint(this, request);
		}

		#endregion

		#region Fields

		private UcProgram _program;

		#endregion
	}
}
