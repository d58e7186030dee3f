/*
 * Supplies per-configuration settings for a project and turns them into a debugger launch.
 * Property reads and writes go either to the project's build file or to a per-user build project,
 * depending on the storage type. DebugLaunch reads a chain of user settings, most of them booleans
 * parsed with Boolean.TryParse, and appends a command-line switch for each one that is true. It
 * then hands the target to the shell debugger with UcDebugEngine and UcDebugPortSupplier.
 * QueryDebugLaunch decides beforehand whether a launch is offered at all.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcProject
{
	using System;
	using Pimp.VisualStudio.Utility.Extensions;
	using System.Diagnostics;
	using System.IO;
	using EnvDTE80;
	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Package;
	using Microsoft.VisualStudio.Shell.Interop;
	using System.Runtime.InteropServices;
	using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger;
	using Pimp.VisualStudio.Utility;
	using DebugBase;
	
	internal class UcProjectConfig : ProjectConfig
	{
		internal UcProjectConfig(UcProjectNode project, string configuration)
			: base(project, configuration)
		{
		}

		public UcProjectNode ProjectManager
		{
			get { return (UcProjectNode)base.ProjectManager; }
		}

		/// <summary>
		/// Any storage type other than PST_PROJECT_FILE reads from the per-user build project,
		/// which GetOrCreateUserBuildProject supplies on demand; resetCache is passed through so a
		/// caller can force a fresh read.
		/// </summary>
		public virtual string GetConfigurationProperty(string propertyName, _PersistStorageType storageType, bool resetCache)
		{
			var project = storageType == _PersistStorageType.PST_PROJECT_FILE ? ProjectManager.BuildProject : ProjectManager.GetOrCreateUserBuildProject();
			return base.GetConfigurationProperty(propertyName, resetCache, project);
		}

		/// <summary>
		/// Uses the same storage split as GetConfigurationProperty, so a value written with one
		/// storage type is read back only with that same type.
		/// </summary>
		public virtual void SetConfigurationProperty(string propertyName, _PersistStorageType storageType, string propertyValue)
		{
			var project = storageType == _PersistStorageType.PST_PROJECT_FILE ? ProjectManager.BuildProject : ProjectManager.GetOrCreateUserBuildProject();
			base.SetConfigurationProperty(propertyName, propertyValue, project);
		}

		public override int DebugLaunch(uint grfLaunch)
		{
			var launchFlags = (DebugLaunchFlags)grfLaunch;
			try
			{
				var targetInfo = new DebugTargetInfo();
				targetInfo.LaunchOperation = DebugLaunchOperation.CreateProcess;
				// StartProgram is joined to the project folder when it is relative; an empty value
				// falls back to this configuration's output assembly.
				var configValue = this.GetConfigurationProperty("StartProgram", _PersistStorageType.PST_USER_FILE, true);
				if (String.IsNullOrEmpty(configValue))
				{
					targetInfo.Executable = ProjectManager.GetOutputAssembly(this.ConfigName);
				}
				else
				{
					targetInfo.Executable = Path.Combine(ProjectManager.ProjectFolder, configValue);
				}
				configValue = GetConfigurationProperty("WorkingDirectory", _PersistStorageType.PST_USER_FILE, false);
				if (String.IsNullOrEmpty(configValue))
				{
					// Without a WorkingDirectory the process starts in the executable's own
					// folder.
					targetInfo.CurrentDirectory = Path.GetDirectoryName(targetInfo.Executable);
				}
				else
				{
					targetInfo.CurrentDirectory = configValue;
				}

				configValue = this.GetConfigurationProperty("LoadMapAtStartup", _PersistStorageType.PST_USER_FILE, false);
				var loadMapAtStartup = false;

				// Each boolean setting counts only when it is present and parses to true; a
				// missing or unparsable value such as "yes" adds nothing.
				if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out loadMapAtStartup) && loadMapAtStartup)
				{
					configValue = this.GetConfigurationProperty("StartupMap", _PersistStorageType.PST_USER_FILE, false);

					if (!String.IsNullOrEmpty(configValue))
					{
						targetInfo.Arguments += " " + configValue;
						configValue = GetConfigurationProperty("LoadGameType", _PersistStorageType.PST_USER_FILE, false);
						// loadMapAtStartup is reused for the LoadGameType flag; the game type is
						// added only when a map was given, directly after it with no space, so map
						// "MapA" and game type "GameB" append " MapA?game=GameB".
						if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out loadMapAtStartup) && loadMapAtStartup)
						{
							configValue = GetConfigurationProperty("UserGameType", _PersistStorageType.PST_USER_FILE, false);
							if (!String.IsNullOrEmpty(configValue))
							{
								targetInfo.Arguments += "?game=" + configValue;
							}
						}
					}
				}

				var vaDebug = false;
				// -VADEBUG is added only for a debugging launch and only when the project file's
				// DebugSymbols is true; a NoDebug launch never gets it.
				if ((launchFlags & DebugLaunchFlags.NoDebug) == 0)
				{
					configValue = this.GetConfigurationProperty("DebugSymbols", _PersistStorageType.PST_PROJECT_FILE, false);

					if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out vaDebug) && vaDebug)
					{
						targetInfo.Arguments += " -VADEBUG";
					}
				}

				configValue = this.GetConfigurationProperty("NoSound", _PersistStorageType.PST_USER_FILE, false);
				if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out var noSound) && noSound)
				{
					targetInfo.Arguments += " -nosound";
				}

				configValue = this.GetConfigurationProperty("NoStartupMovies", _PersistStorageType.PST_USER_FILE, false);
				if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out var noStartupMovies) && noStartupMovies)
				{
					targetInfo.Arguments += " -nomoviestartup";
				}

				configValue = this.GetConfigurationProperty("UseUnpublished", _PersistStorageType.PST_USER_FILE, false);
				if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out var useUnpublished) && useUnpublished)
				{
					targetInfo.Arguments += " -useunpublished";
				}

				configValue = this.GetConfigurationProperty("ForceWindowedMode", _PersistStorageType.PST_USER_FILE, false);
				if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out var forceWindowedMode) && forceWindowedMode)
				{
					targetInfo.Arguments += " -windowed";
					// Width and height are passed only in windowed mode, and each is added on its
					// own, so either may be set without the other.
					configValue = this.GetConfigurationProperty("WindowWidth", _PersistStorageType.PST_USER_FILE, false);

					if (!String.IsNullOrEmpty(configValue))
					{
						targetInfo.Arguments += " -resx=" + configValue;
					}

					configValue = this.GetConfigurationProperty("WindowHeight", _PersistStorageType.PST_USER_FILE, false);

					if (!String.IsNullOrEmpty(configValue))
					{
						targetInfo.Arguments += " -resy=" + configValue;
					}
				}

				configValue = this.GetConfigurationProperty("ShowLogWindow", _PersistStorageType.PST_USER_FILE, false);
				if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out var showLogWindow) && showLogWindow)
				{
					targetInfo.Arguments += " -log";
					// Console position switches depend on the log window being shown, like the
					// window size above.
					configValue = this.GetConfigurationProperty("LogWindowX", _PersistStorageType.PST_USER_FILE, false);

					if (!String.IsNullOrEmpty(configValue))
					{
						targetInfo.Arguments += " -ConsolePosX=" + configValue;
					}

					configValue = this.GetConfigurationProperty("LogWindowY", _PersistStorageType.PST_USER_FILE, false);

					if (!String.IsNullOrEmpty(configValue))
					{
						targetInfo.Arguments += " -ConsolePosY=" + configValue;
					}
				}

				configValue = this.GetConfigurationProperty("LogToFile", _PersistStorageType.PST_USER_FILE, false);
				if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out var logToFile) && logToFile)
				{
					configValue = this.GetConfigurationProperty("LogFile", _PersistStorageType.PST_USER_FILE, false);

					if (!String.IsNullOrEmpty(configValue))
					{
						// The log file path is quoted so that a path with spaces stays one
						// argument.
						targetInfo.Arguments += " -log=\"" + configValue + "\"";
					}
				}
				
				// Free-form CmdArgs come after all generated switches.
				configValue = this.GetConfigurationProperty("CmdArgs", _PersistStorageType.PST_USER_FILE, false);
				if (!String.IsNullOrEmpty(configValue))
				{
					targetInfo.Arguments += " " + configValue;
				}

				// Check if this is a remote debugging session
				configValue = this.GetConfigurationProperty("RemoteDebugMachine", _PersistStorageType.PST_USER_FILE, false);

				if (configValue != null && configValue.Length > 0)
				{
					targetInfo.RemoteMachine = configValue;
				}

				targetInfo.SendToOutputWindow = false;

				// Set the debugger
				targetInfo.DebugEngines = new Guid[] { typeof(UcDebugEngine).GUID };
				// The custom engine and port supplier are identified by their types' GUIDs, so the
				// shell debugger routes the session to them.
				targetInfo.PortSupplier = typeof(UcDebugPortSupplier).GUID;
				targetInfo.LaunchFlags = launchFlags;

				VSServices.ShellDebugger.LaunchDebugTargets(new DebugTargetInfo[] { targetInfo });
			}
			catch (Exception e)
			{
				// Critical exceptions propagate; any other failure is traced and returned as its
				// HRESULT, so ordinary errors do not escape DebugLaunch.
				if (e.IsCritical())
				{
					throw;
				}

				Trace.WriteLine("Exception : " + e.Message);
				return Marshal.GetHRForException(e);
			}

			return VSConstants.S_OK;
		}

		/// <summary>
		/// Sets fCanLaunch to 1 only when StartProgram names an existing file relative to the
		/// project folder. Given that, a NoDebug launch always qualifies. A debugging launch also
		/// needs TryEnableUserFeature to succeed for the executable's base name and DebugSymbols to
		/// be true in the project file.
		/// </summary>
		public override int QueryDebugLaunch(uint flags, out int fCanLaunch)
		{
			fCanLaunch = 0;

			var executablePath = this.GetConfigurationProperty("StartProgram", _PersistStorageType.PST_USER_FILE, true);

			if (!String.IsNullOrEmpty(executablePath)
				&& File.Exists(Path.Combine(ProjectManager.ProjectFolder, executablePath)))
			{
				if ((flags & (uint)__VSDBGLAUNCHFLAGS.DBGLAUNCH_NoDebug) == (uint)__VSDBGLAUNCHFLAGS.DBGLAUNCH_NoDebug)
				{
					fCanLaunch = 1;
				}
				else
				{
					if (UnrealScriptLanguageProviderPackage.LicenseManager.TryEnableUserFeature(Path.GetFileNameWithoutExtension(executablePath), 40))
					{
						var debugVAEnabled = GetConfigurationProperty("DebugSymbols", _PersistStorageType.PST_PROJECT_FILE, false);

						if (!String.IsNullOrEmpty(debugVAEnabled) && Boolean.TryParse(debugVAEnabled, out var vaDebug) && vaDebug)
						{
							fCanLaunch = 1;
						}
					}
				}
			}

			return VSConstants.S_OK;
		}
	}
}
