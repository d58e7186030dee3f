/*
 * Debug port that finds running games able to take the UnrealScript debugger and launches new ones
 * under it. Discovery probes a named pipe keyed by each process id and reuses process objects the
 * port already knows. Launching first copies the debugger bridge assembly and the native interface
 * into the game's folder. If access is denied it falls back to a separate updater executable, and
 * if files are locked it offers a retry. It then starts the game and reports the game's exit as a
 * process-destroy event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using DebugBase;
using DebugBase.Extensions;
using Microsoft.VisualStudio.Debugger.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
	[ComVisible(true)]
	[Guid("F34EA632-CACD-4a5a-B9E4-6CBF0AD70532")]
	public class UcDebugPort : DebugPort
	{
		public UcDebugPort(UcDebugPortSupplier supplier)
			: this(supplier, null)
		{ }

		public UcDebugPort(UcDebugPortSupplier supplier, IDebugPortRequest2 request)
			: base(supplier, request)
		{ }

		#region IDebugPort2 Implementation

		public override Guid Id
		{
			get { return base.Id; }
		}

		public override string Name
		{
			get { return base.Name; }
		}

		public override int PortProcessId
		{
			get { return base.PortProcessId; }
		}

		#endregion

		#region Helper Methods

		protected override IEnumerable<IDebugProcess2> FindExistingProcesses(IDebugPortRequest2 request, List<IDebugProcess2> previousProcesses)
		{
			// A request that names a port gets no processes from this search.
			if(request != null && !string.IsNullOrEmpty(request.GetPortName()))
			{
				yield break;
			}

			// Results come lazily in process-name order, so each pipe probe runs only as the
			// caller enumerates.
			foreach(Process p in Process.GetProcesses().OrderBy(p => p.ProcessName))
			{
				string pipeName = "WtDebuggerUc2Vs" + p.Id;
				bool pipeInUse = false;
				// A game hosting the debug bridge already owns the pipe named with its process id,
				// so failing to create that server pipe marks the process as debuggable. A free
				// name is created and disposed at once. Under Mono a pipe is a socket file in the
				// temp folder that a second server of the same name would replace, so the file is
				// looked for instead.
				if(Environment.OSVersion.Platform == PlatformID.Unix)
				{
					pipeInUse = File.Exists(Path.Combine(Path.GetTempPath(), "CoreFxPipe_" + pipeName));
				}
				else
				{
					try
					{
						using(new NamedPipeServerStream(pipeName))
						{
						}
					}
					catch(IOException)
					{
						pipeInUse = true;
					}
				}

				if(!pipeInUse)
				{
					continue;
				}

				int id = p.Id;
				if(id == 0)
				{
					continue;
				}

				AD_PROCESS_ID[] realID = new AD_PROCESS_ID[1];
				IDebugProcess2 process = null;
				// An existing process object with the same physical id is returned again instead
				// of a new wrapper.
				for(int j = 0; j < previousProcesses.Count; j++)
				{
					if(Microsoft.VisualStudio.ErrorHandler.Succeeded(previousProcesses[j].GetPhysicalProcessId(realID))
						&& (long)realID[0].dwProcessId == id)
					{
						process = previousProcesses[j];
						break;
					}
				}

				if(process == null)
				{
					process = new UcDebugProcess(p, typeof(UcDebugEngine).GUID, this);
				}

				if(process != null)
				{
					yield return process;
				}
			}
			yield break;
		}

		public override bool CanTerminateProcess(IDebugProcess2 process)
		{
			return base.CanTerminateProcess(process);
		}

		protected override IDebugProcess2 LaunchSuspended(string executable, string arguments, string workingDirectory, string environment, uint stdin, uint stdout, uint stderr)
		{
			// Returns null without starting anything when the debugger files cannot be put in
			// place, for example when the executable's folder is missing or a retry is cancelled.
			if(!CheckForDebuggerDll(Path.GetDirectoryName(executable)))
			{
				return null;
			}

			// Create the process
			Process proc = new Process
			{
				StartInfo =
				{
					FileName = executable,
					Arguments = arguments,
					WorkingDirectory = workingDirectory
				}
			};

			proc.Start();

			UcDebugProcess process = new UcDebugProcess(proc, typeof(UcDebugEngine).GUID, this);
			// The handler is attached before EnableRaisingEvents is set, and Process raises Exited
			// only once that property is true.
			proc.Exited += (sender, e) => OnPortEvent(this, process, null, new DebugProcessDestroyEvent());
			proc.EnableRaisingEvents = true;
			return process;
		}

		protected override IDebugProgramNode2 CreateProgramNode(IDebugProcess2 process)
		{
			// The program node is named after the process's Name, which serves as the binary path.
			string binaryPath = ((DebugProcess)process).Name;
			return new UcDebugProgramNode(binaryPath);
		}

		public override void ResumeProcess(IDebugProcess2 process)
		{
			base.ResumeProcess(process);
		}

		public override void TerminateProcess(IDebugProcess2 process)
		{
			base.TerminateProcess(process);
		}

		private bool CheckForDebuggerDll(string exedir)
		{
			if(!Directory.Exists(exedir))
			{
				return false;
			}

			// The assembly holding the pipe endpoint is copied beside the game, and the native
			// interface goes into the WTDebugger subfolder, using the x64 build when the game
			// folder is named win64.
			var selfAsm = typeof(UcDebuggerPipes.VsEndPoint).Assembly;
			string thisdir = Path.GetDirectoryName(selfAsm.Location);
			string source = Path.Combine(thisdir, "UcDebuggerInterface.dll");
			if(string.Equals(Path.GetFileName(exedir), "win64", StringComparison.OrdinalIgnoreCase))
				source = Path.Combine(thisdir, "UcDebuggerInterface-x64.dll");

			string dest = Path.Combine(exedir, Path.GetFileName(selfAsm.Location));
			bool result = false;
			// Loops only for retries. Success, an updater run or a cancelled dialog each leave the
			// loop, and result is true only when both copies succeed or the updater exits with
			// code 0.
			while(true)
			{
				try
				{
					CopyIfDifferent(selfAsm.Location, dest, false);
					CopyIfDifferent(source, Path.Combine(exedir, "WTDebugger", "UCDebuggerSocket.dll"), true);
					result = true;
				}
				catch(UnauthorizedAccessException)
				{
					// When access is denied, the copy is handed to the updater executable beside
					// this assembly, which gets its own folder and the game folder as arguments,
					// and the code waits for it to finish.
					string updaterPath = Path.Combine(Path.GetDirectoryName(typeof(UcDebugPort).Assembly.Location), "Pimp.UnrealScript.DebugDllUpdater.exe");
					Process updater = new Process
					{
						StartInfo = new ProcessStartInfo
						{
							FileName = updaterPath,
							Arguments = string.Format("\"{0}\" \"{1}\"", Path.GetDirectoryName(updaterPath), exedir),
							CreateNoWindow = true
						}
					};

					using(updater)
					{
						updater.Start();
						updater.WaitForExit();
						result = updater.ExitCode == 0;
					}
				}
				catch(IOException)
				{
					// A locked file shows a Retry/Cancel dialog, and Retry repeats both copies
					// from the start.
					string message = "A required debugger DLL could not be updated. Please make sure all running copies of the game are closed before clicking Retry.";
					string caption = "nFringe: Error launching the UnrealScript debugger.";
					if(MessageBox.Show(message, caption, MessageBoxButtons.RetryCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) != DialogResult.Retry)
					{
						result = false;
						break;
					}
					continue;
				}
				break;
			}

			return result;
		}

		private static void CopyIfDifferent(string source, string dest, bool backup)
		{
			// A missing source is skipped without error, so the caller still counts the step as
			// done.
			if(!File.Exists(source))
				return;

			if(File.Exists(dest) && FilesAreSame(dest, source))
				return;

			if(!Directory.Exists(Path.GetDirectoryName(dest)))
				Directory.CreateDirectory(Path.GetDirectoryName(dest));

			// The replaced file is kept under the first free numbered name: if dest.bak0 and
			// dest.bak1 exist, it moves to dest.bak2.
			if(backup && File.Exists(dest))
			{
				int atmt = 0;
				while(File.Exists(dest + ".bak" + atmt))
					atmt++;

				File.Move(dest, dest + ".bak" + atmt);
			}

			File.Copy(source, dest, true);
		}

		private static bool FilesAreSame(string path1, string path2)
		{
			// Lengths are compared first, so files of different sizes are never read or hashed;
			// files of equal size are then compared by MD5 digest.
			long len1 = new FileInfo(path1).Length;
			long len2 = new FileInfo(path2).Length;
			if(len1 != len2)
				return false;

			var md5 = MD5.Create();
			byte[] hash1 = md5.ComputeHash(File.ReadAllBytes(path1));
			byte[] hash2 = md5.ComputeHash(File.ReadAllBytes(path2));
			for(int i = 0; i < hash1.Length; i++)
			{
				if(hash1[i] != hash2[i])
					return false;
			}

			return true;
		}

		#endregion
	}
}
