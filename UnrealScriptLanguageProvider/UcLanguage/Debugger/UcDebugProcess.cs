/*
 * Represents an attached game process and runs UnrealScript debugging through a UcWtInterface
 * connection opened on the process id. Attach opens that connection and subscribes
 * comm_DebugEvent; the handler creates the program's thread, keeps the program's module list in
 * step with load and unload events, and forwards each event to the IDE. Breakpoint binding and
 * deletion turn a .uc file path into a package-qualified class name plus a 1-based line before
 * calling the connection. The execution-control methods need an open connection and throw
 * InvalidOperationException without one. Detach and Terminate raise the program-destroy event
 * themselves when the connection does not confirm the stop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using DebugBase;
using DebugBase.Extensions;
using Microsoft.VisualStudio.Debugger.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using VSLangProj;
using Pimp.VisualStudio.Utility;
using Pimp.VisualStudio.Utility.Extensions;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
	public class UcDebugProcess : DebugProcess, IDisposable
	{
		/// <summary>
		/// Null before Attach and after Detach or Dispose; CanDetach, CanTerminate and every
		/// control method check it.
		/// </summary>
		private UcWtInterface _comm;
		/// <summary>
		/// Given by the constructor and returned as the only entry of EngineFilter.
		/// </summary>
		private Guid _engineGuid;
		/// <summary>
		/// Created lazily by the Program getter; comm_DebugEvent reads this field directly, so an
		/// event that arrives before Program is first read is forwarded with a null program and no
		/// thread.
		/// </summary>
		private IDebugProgram2 _program;

		public UcDebugProcess(Process gameProcess, Guid engineGuid, IDebugPort2 port)
			: base(gameProcess, port)
		{
			_engineGuid = engineGuid;
		}

		public bool Disposed { get; private set; }

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Standard dispose pattern: the connection is released only when disposing is true, and
		/// Disposed makes repeated calls do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!this.Disposed)
			{
				if (disposing)
				{
					if (_comm != null)
						_comm.Dispose();
					_comm = null;
				}

				this.Disposed = true;
			}
		}

		void comm_DebugEvent(object sender, DebugEventArgs e)
		{
			Guid id = e.Event.EventGuid;

			UcDebugThread thread;
			// Load-complete creates the program's thread, so events handled after it carry that
			// thread.
			if (e.Event is DebugLoadCompleteEvent)
			{
				if (_program is UcProgram)
					(_program as UcProgram).CreateThread();
			}
			else if (e.Event is DebugModuleLoadEvent)
			{
				DebugModuleLoadEvent m_evt = (DebugModuleLoadEvent)e.Event;
				DebugModule mod = (DebugModule)m_evt.Module;

				UcProgram prog = Program as UcProgram;

				if (m_evt.Unloading)
				{
					string module = mod.Location;

					// ToArray takes a copy of the module sequence before any ModuleList.Remove
					// runs inside the loop.
					foreach (IDebugModule2 amod in Program.GetModules().ToArray())
					{
						string candidate = amod.GetLocation();

						if (!String.IsNullOrEmpty(candidate) &&
							!String.IsNullOrEmpty(module))
						{
							// Both paths are normalised before the case-insensitive compare, so
							// "C:\Game\..\Game\Core.u" matches "c:\game\core.u".
							candidate = Path.GetFullPath(candidate);
							module = Path.GetFullPath(module);
							if (candidate.Equals(module, StringComparison.OrdinalIgnoreCase))
							{
								if (prog != null)
									prog.ModuleList.Remove(amod);

								// The event is sent with the module object the IDE already knows
								// about, not the newly created one.
								m_evt.Module = amod;
							}
						}
					}
				}
				// Load
				else
				{
					if (prog != null)
					{
						string location = mod.Location;
						// Null here means unknown; all three stay null when the location is empty
						// or the file does not exist yet.
						string namep = null;
						bool? triUserCode;
						triUserCode = null;
						bool? boolDebugInfo;
						boolDebugInfo = null;
						enum_MODULE_FLAGS flags = 0;

						if (!String.IsNullOrEmpty(location))
						{
							if (File.Exists(location))
							{ // location maybe nonexistent during loading
								// Only .u packages get a module name and a debug-info check; other
								// files keep a null name and no flags.
								if (Path.GetExtension(location).ToLowerInvariant() == ".u")
								{
									namep = Path.GetFileNameWithoutExtension(location);
									boolDebugInfo = UpkUtilities.PackageHasDebugInfo(location);
								}

								string pathPersonal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

								// Code is marked as user code when its full path lies under the
								// current user's Personal (Documents) folder.
								triUserCode = Path.GetFullPath(location).StartsWith(pathPersonal, StringComparison.OrdinalIgnoreCase); // Tri-value, don't covert.
							}
						}

						// No debug info maps to optimized, debug info maps to unoptimized plus
						// symbols, and unknown leaves flags at 0.
						if (boolDebugInfo.HasValue)
						{
							if (!boolDebugInfo.Value)
								flags |= enum_MODULE_FLAGS.MODULE_FLAG_OPTIMIZED;
							else
							{
								flags |= enum_MODULE_FLAGS.MODULE_FLAG_UNOPTIMIZED;
								flags |= enum_MODULE_FLAGS.MODULE_FLAG_SYMBOLS;
							}
						}

						mod.Flags = flags;
						mod.Name = namep;
						mod.IsUserCode = triUserCode;
						prog.ModuleList.Add(mod);
					}
				}
			}

			// After the module handling above, every event is forwarded once here, with the
			// program's thread when one exists.
			thread = null;
			if(_program is UcProgram)
				thread = (_program as UcProgram).Thread;

			EventSink.Callback.Event(EventSink.Engine, _program, thread, e.Event);
		}

		internal UcWtInterface DebuggerInterface
		{
			get
			{
				return _comm;
			}
		}

		/// <summary>
		/// Every caller shares the single UcProgram created on first access.
		/// </summary>
		public IDebugProgram2 Program
		{
			get
			{
				if (_program == null)
					_program = new UcProgram(this);
				return _program;
			}
		}

		/// <summary>
		/// Only this engine's GUID gets a UcDebugProgramNode named after the program; other engines
		/// are passed to the base implementation.
		/// </summary>
		public override IDebugProgramNode2 CreateProgramNode(Guid engine, Guid launchingEngine)
		{
			if (engine != typeof(UcDebugEngine).GUID)
				return base.CreateProgramNode(engine, launchingEngine);

			return new UcDebugProgramNode(Program.GetName());
		}

		public DebugBoundBreakpoint BindBreakpoint(UcPendingBreakpoint breakpoint)
		{
			DebugBreakpointLocationCodeFileLine loc = DebugBreakpointLocation.From_BP_LOCATION(breakpoint.Request.GetLocation()) as DebugBreakpointLocationCodeFileLine;

			string filePath = loc.Position.GetFileName();

			if (Path.GetExtension(filePath).ToLowerInvariant() != ".uc") return null; // Unsupported file type. Let visual studio show 'cannot bind breakpoint'.

			// we have to have a package identifier in order to launch this thing
			string prefix = String.Empty;

			// By convention the folder above Classes names the package.
			if (Path.GetFileName(Path.GetDirectoryName(filePath)).ToLowerInvariant() == "classes")
				prefix = new FileInfo(filePath).Directory.Parent.Name + ".";

			// Outside a Classes folder, the owning project decides: a multi-package build uses the
			// file's folder name, otherwise the project's root name is used. With no service
			// provider or project, the prefix stays empty and the bare class name is sent.
			if (String.IsNullOrEmpty(prefix))
			{
				var sp = VSServices.OleServiceProvider;
				var ssp = sp != null ? new ServiceProvider(sp) : null;
				if (ssp != null)
				{
					IVsHierarchy ivh = VsShellUtilities.GetProject(ssp, filePath); // takes the file path, not a moniker.

					if (ivh != null)
					{
						if (IsMultiPackageBuild(ivh))
						{
							string pathClass = Path.GetDirectoryName(filePath);
							if (Path.GetFileName(pathClass).Equals("classes",StringComparison.OrdinalIgnoreCase))
								pathClass = Path.GetDirectoryName(pathClass);
							prefix = Path.GetFileName(pathClass) + ".";
						}
						else
						{
							object prop;
							if (ErrorHandler.Succeeded(ivh.GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_Name, out prop)) && prop is string)
								prefix = (string)prop + ".";
						}
					}
				}
			}

			string documentName = Path.GetFileNameWithoutExtension(filePath);
			// Visual Studio ranges are zero-based; the connection receives the 1-based line.
			int line1b = loc.Position.GetRange().iStartLine + 1;

			// The bound breakpoint starts enabled and is resolved to the program's single thread.
			DebugBoundBreakpoint bp = new DebugBoundBreakpoint()
			{
				PendingBreakpoint = breakpoint,
				State = enum_BP_STATE.BPS_ENABLED,
				Resolution = new DebugBreakpointResolution()
				{
					Program = breakpoint.Program,
					Thread = breakpoint.Program.Thread,
				},
			};

			this._comm.AddBreakpoint(loc.Position.GetFileName(), prefix + documentName, line1b, bp);

			return bp;
		}

		/// <summary>
		/// Derives the same qualified name and line as BindBreakpoint, so the removal key matches
		/// what was added; does nothing when not attached.
		/// </summary>
		public void DeleteBreakpoint(UcPendingBreakpoint breakpoint)
		{
			if (this._comm == null)
				return;

			DebugBreakpointLocationCodeFileLine loc = DebugBreakpointLocation.From_BP_LOCATION(breakpoint.Request.GetLocation()) as DebugBreakpointLocationCodeFileLine;
			string fullPath = loc.Position.GetFileName();
			string prefix = String.Empty;

			if (Path.GetFileName(Path.GetDirectoryName(fullPath)).Equals("classes", StringComparison.OrdinalIgnoreCase))
				prefix = new FileInfo(fullPath).Directory.Parent.Name + ".";

			if (String.IsNullOrEmpty(prefix))
			{
				var sp = VSServices.OleServiceProvider;
				var ssp = sp != null ? new ServiceProvider(sp) : null;
				if (ssp != null)
				{
					IVsHierarchy ivh = VsShellUtilities.GetProject(ssp, loc.Position.GetFileName()); // takes the file path, not a moniker.

					if (ivh != null)
					{
						if (IsMultiPackageBuild(ivh))
						{
							string pathClass = Path.GetDirectoryName(fullPath);
							if(Path.GetFileName(pathClass).Equals("classes",StringComparison.OrdinalIgnoreCase))
								pathClass = Path.GetDirectoryName(pathClass);
							prefix = Path.GetFileName(pathClass) + ".";
						}
						else
						{
							object prop;
							if (ErrorHandler.Succeeded(ivh.GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_Name, out prop)) && prop is string)
								prefix = (string)prop + ".";
						}
					}
				}
			}

			string documentName = Path.GetFileNameWithoutExtension(loc.Position.GetFileName());
			int line1b = loc.Position.GetRange().iStartLine + 1;

			this._comm.RemoveBreakpoint(prefix + documentName, line1b);
		}

		/// <summary>
		/// Returns null when the hierarchy's extensibility object is not an EnvDTE.Project or its
		/// Object is not a ProjectNode.
		/// </summary>
		static ProjectNode GetProjectNodeFromHierarchy(IVsHierarchy hierarchy)
		{
			EnvDTE.Project envProject = hierarchy.GetExtensibilityObject() as EnvDTE.Project;
			if (envProject == null)
			{
				return null;
			}

			return envProject.Object as ProjectNode;
		}

		/// <summary>
		/// Reads the UccMultiPackageBuild project property, which tells whether the project builds multiple packages.
		/// </summary>
		static bool IsMultiPackageBuild(IVsHierarchy hierarchy)
		{
			ProjectNode projectNode = GetProjectNodeFromHierarchy(hierarchy);
			if (projectNode == null)
				return false;

			string value = projectNode.GetProjectProperty("UccMultiPackageBuild", false);
			if (String.IsNullOrEmpty(value))
				return false; // ill-formed project file

			bool result;
			// Boolean.TryParse accepts "true" or "false" in any letter case; any other text gives
			// false.
			if (Boolean.TryParse(value, out result))
				return result;

			return false; // ill-formed value
		}

		/// <summary>
		/// Always yields exactly one program, the shared Program instance.
		/// </summary>
		public override IEnumerable<IDebugProgram2> Programs
		{
			get
			{
				yield return Program;
			}
		}

		public override bool CanDetach
		{
			get
			{
				return _comm != null;
			}
		}

		/// <summary>
		/// Also true when not attached but a process is known, so Terminate can still reach
		/// base.Terminate.
		/// </summary>
		public virtual bool CanTerminate
		{
			get
			{
				return _comm != null || Process != null;
			}
		}

		public override Guid[] EngineFilter
		{
			get { return new Guid[] { _engineGuid }; }
		}

		/// <summary>
		/// Only one connection is allowed per process. An IOException while opening it is reported
		/// as a connection error, and the handler is subscribed before StartListening begins.
		/// </summary>
		protected override AttachError Attach(Guid debugEngine)
		{
			if (_comm != null)
				throw new InvalidOperationException();

			try
			{
				_comm = new UcWtInterface(Process.Id);
			}
			catch (IOException)
			{
				return AttachError.DebugConnectionEstablishmentException;
			}

			_comm.DebugEvent += comm_DebugEvent;
			_comm.StartListening();

			return AttachError.Success;
		}

		protected override void CauseBreak()
		{
			if (_comm == null)
				throw new InvalidOperationException();

			_comm.Break();
		}

		protected override void Detach()
		{
			if (_comm == null)
				throw new InvalidOperationException();

			// True only when StopDebugging reports that the game stopped. Every exception is
			// swallowed, so _comm is always cleared and the destroy event is still raised when
			// needed.
			bool dstopped = false;
			try
			{
				dstopped = _comm.StopDebugging();
				_comm.StopListening();
			}
			catch (Exception)
			{
			}
			finally
			{
				_comm = null;

				// the StopDebugging will file a ProgramDestroyEvent when it can reliably resume and see the app is dead.
				if (!dstopped)
					EventSink.Callback.OnProgramDestroy(EventSink.Engine, Program);
			}
		}

		/// <summary>
		/// Continue and Execute both resume the game with Go; the thread argument is not used.
		/// </summary>
		protected override void Continue(IDebugThread2 thread)
		{
			if (_comm == null)
				throw new InvalidOperationException();

			_comm.Go();
		}

		protected override void Execute(IDebugThread2 thread)
		{
			if (_comm == null)
				throw new InvalidOperationException();

			_comm.Go();
		}

		protected override void Step(IDebugThread2 thread, enum_STEPKIND kind, enum_STEPUNIT unit)
		{
			if (_comm == null)
				throw new InvalidOperationException();

			// Only line and statement steps are supported; instruction steps and backward steps
			// throw NotSupportedException, and unknown values throw ArgumentException.
			switch (unit)
			{
				case enum_STEPUNIT.STEP_LINE:
				case enum_STEPUNIT.STEP_STATEMENT:
					{
						switch (kind)
						{
							case enum_STEPKIND.STEP_BACKWARDS:
								throw new NotSupportedException();

							case enum_STEPKIND.STEP_INTO:
								this._comm.StepInto();
								break;

							case enum_STEPKIND.STEP_OUT:
								// With fewer than two frames there is no caller to return to, so
								// stepping out just resumes.
								if (_comm.CallStack.Count < 2)
									_comm.Go();
								else
									_comm.StepOut();
								break;

							case enum_STEPKIND.STEP_OVER:
								_comm.StepOver();
								break;

							default:
								throw new ArgumentException();
						}
					}
					break;

				case enum_STEPUNIT.STEP_INSTRUCTION:
					throw new NotSupportedException();

				default:
					throw new ArgumentException();
			}
		}

		/// <summary>
		/// Exceptions from the connection are not caught here: the finally block still raises the
		/// destroy event if needed, but base.Terminate is skipped.
		/// </summary>
		protected override void Terminate()
		{
			if (_comm != null)
			{
				bool stopdebugging = false;

				try
				{
					stopdebugging = _comm.Terminate();
					_comm.StopListening();
				}
				finally
				{
					// the StopDebugging will file a ProgramDestroyEvent when it can reliably resume and see the app is dead.
					if (!stopdebugging)
						EventSink.Callback.OnProgramDestroy(EventSink.Engine, Program);
				}
			}

			base.Terminate();
		}
	}
}
