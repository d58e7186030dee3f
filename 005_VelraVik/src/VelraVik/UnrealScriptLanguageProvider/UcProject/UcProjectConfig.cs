using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Project;
using Microsoft.VisualStudio.Shell.Interop;
using Pimp.VisualStudio.Utility;
using Pimp.VisualStudio.Utility.Extensions;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger;
using Package = Microsoft.VisualStudio.Shell.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject
{
    /// <summary>
    /// Project configuration whose debug launch builds the game's command line from per-user
    /// settings and hands it to the custom debug engine and port supplier.
    /// </summary>
    internal class UcProjectConfig : ProjectConfig
    {
        internal UcProjectConfig(UcProjectNode project, string configuration, string platform)
            : base(project, configuration, platform)
        {
        }

        public new UcProjectNode ProjectManager
        {
            get { return (UcProjectNode) base.ProjectManager; }
        }

        /// <summary>
        /// Any non-critical exception is traced and turned into an HRESULT, so a bad setting fails
        /// the launch without throwing into the shell.
        /// </summary>
        public override int DebugLaunch(uint grfLaunch)
        {
            DebugLaunchFlags launchFlags = (DebugLaunchFlags)grfLaunch;

            try
            {
                DebugTargetInfo dbgInfo = new DebugTargetInfo();
                dbgInfo.LaunchOperation = DebugLaunchOperation.CreateProcess;

                // An empty start program falls back to the project output; otherwise the value is
                // taken relative to the project folder.
                string executable = this.GetConfigurationProperty("StartProgram", _PersistStorageType.PST_USER_FILE, true);
                if (string.IsNullOrEmpty(executable))
                {
                    // use the output assemply of this project
                    dbgInfo.Executable = ProjectManager.GetOutputAssembly(this.ConfigName, this.Platform);
                }
                else
                {
                    string workingDir = ProjectManager.ProjectFolder;
                    dbgInfo.Executable = Path.Combine(workingDir, executable);
                }

                // Get the Working Directory setting and pass it to the debugger
                executable = this.GetConfigurationProperty("WorkingDirectory", _PersistStorageType.PST_USER_FILE, false);
                // With no working directory set, the game starts in the executable's own folder.
                if (string.IsNullOrEmpty(executable))
                    dbgInfo.CurrentDirectory = Path.GetDirectoryName(dbgInfo.Executable);
                else
                    dbgInfo.CurrentDirectory = executable;

                // Startup map
                executable = this.GetConfigurationProperty("LoadMapAtStartup", _PersistStorageType.PST_USER_FILE, false);
                bool result;
                // Every boolean setting must parse as "true"; empty, missing or unparsable values
                // count as off.
                if (!String.IsNullOrEmpty(executable) && Boolean.TryParse(executable, out result) && result)
                {
                    // The map must come first, since the game type is appended to it as "?game="
                    // with no space, e.g. "MyMap?game=MyGame". A game type is ignored when no map
                    // is set.
                    executable = this.GetConfigurationProperty("StartupMap", _PersistStorageType.PST_USER_FILE, false);
                    if (!String.IsNullOrEmpty(executable))
                    {
                        dbgInfo.Arguments += " " + executable;

                        // Load game type
                        executable = this.GetConfigurationProperty("LoadGameType", _PersistStorageType.PST_USER_FILE, false);
                        if (!String.IsNullOrEmpty(executable) && Boolean.TryParse(executable, out result) && result)
                        {
                            executable = this.GetConfigurationProperty("UserGameType", _PersistStorageType.PST_USER_FILE, false);
                            if (!String.IsNullOrEmpty(executable))
                            {
                                dbgInfo.Arguments += "?game=" + executable;
                            }
                        }
                    }
                }

                // Debugging
                if ((launchFlags & DebugLaunchFlags.NoDebug) == 0)
                {
                    // Enable debugging symbols
                    executable = this.GetConfigurationProperty("DebugSymbols", _PersistStorageType.PST_USER_FILE, false);
                    if (!String.IsNullOrEmpty(executable) && Boolean.TryParse(executable, out result) && result)
                    {
                        dbgInfo.Arguments += " -VADEBUG";
                    }
                }

                // Sound
                executable = this.GetConfigurationProperty("NoSound", _PersistStorageType.PST_USER_FILE, false);
                if (!String.IsNullOrEmpty(executable) && Boolean.TryParse(executable, out result) && result)
                {
                    dbgInfo.Arguments += " -nosound";
                }

                // Startup movies
                executable = this.GetConfigurationProperty("NoStartupMovies", _PersistStorageType.PST_USER_FILE, false);
                if (!String.IsNullOrEmpty(executable) && Boolean.TryParse(executable, out result) && result)
                {
                    dbgInfo.Arguments += " -nomoviestartup";
                }

                // Use unpublished
                executable = this.GetConfigurationProperty("UseUnpublished", _PersistStorageType.PST_USER_FILE, false);
                if (!String.IsNullOrEmpty(executable) && Boolean.TryParse(executable, out result) && result)
                {
                    dbgInfo.Arguments += " -useunpublished";
                }

                // Windowed mode
                executable = this.GetConfigurationProperty("ForceWindowedMode", _PersistStorageType.PST_USER_FILE, false);
                if (!String.IsNullOrEmpty(executable) && Boolean.TryParse(executable, out result) && result)
                {
                    dbgInfo.Arguments += " -windowed";

                    // Width and height are appended as given, unchecked, and only when windowed
                    // mode is on.
                    executable = this.GetConfigurationProperty("WindowWidth", _PersistStorageType.PST_USER_FILE, false);
                    if (!String.IsNullOrEmpty(executable))
                    {
                        dbgInfo.Arguments += " -resx=" + executable;
                    }
                    executable = this.GetConfigurationProperty("WindowHeight", _PersistStorageType.PST_USER_FILE, false);
                    if (!String.IsNullOrEmpty(executable))
                    {
                        dbgInfo.Arguments += " -resy=" + executable;
                    }
                }

                // Log window
                executable = this.GetConfigurationProperty("ShowLogWindow", _PersistStorageType.PST_USER_FILE, false);
                if (!String.IsNullOrEmpty(executable) && Boolean.TryParse(executable, out result) && result)
                {
                    dbgInfo.Arguments += " -log";

                    // Console position is only passed together with -log.
                    executable = this.GetConfigurationProperty("LogWindowX", _PersistStorageType.PST_USER_FILE, false);
                    if (!String.IsNullOrEmpty(executable))
                    {
                        dbgInfo.Arguments += " -ConsolePosX=" + executable;
                    }
                    executable = this.GetConfigurationProperty("LogWindowY", _PersistStorageType.PST_USER_FILE, false);
                    if (!String.IsNullOrEmpty(executable))
                    {
                        dbgInfo.Arguments += " -ConsolePosY=" + executable;
                    }
                }
                executable = this.GetConfigurationProperty("LogToFile", _PersistStorageType.PST_USER_FILE, false);
                // A log file name is needed; LogToFile without one adds nothing.
                if (!String.IsNullOrEmpty(executable) && Boolean.TryParse(executable, out result) && result)
                {
                    executable = this.GetConfigurationProperty("LogFile", _PersistStorageType.PST_USER_FILE, false);
                    if (!String.IsNullOrEmpty(executable))
                    {
                        dbgInfo.Arguments += " -log=" + executable;
                    }
                }

                // Free-form arguments go last so they follow all generated switches.
                executable = this.GetConfigurationProperty("CmdArgs", _PersistStorageType.PST_USER_FILE, false);
                if (!String.IsNullOrEmpty(executable))
                {
                    dbgInfo.Arguments += " " + executable;
                }

                // Remote debug machine
                executable = this.GetConfigurationProperty("RemoteDebugMachine", _PersistStorageType.PST_USER_FILE, false);
                if (executable != null && executable.Length > 0)
                {
                    dbgInfo.RemoteMachine = executable;
                }
                // The engine and port supplier GUIDs come from the types' Guid attributes, so
                // changing those attributes changes what the debugger loads.
                dbgInfo.SendToOutputWindow = false;

                // Setup the debug engines for unreal
                dbgInfo.DebugEngines = new Guid[] { typeof(UcDebugEngine).GUID };
                dbgInfo.PortSupplier = typeof(UcDebugPortSupplier).GUID;

                dbgInfo.LaunchFlags = launchFlags;

                VSServices.ShellDebugger.LaunchDebugTargets(new DebugTargetInfo[] { dbgInfo });
            }
            catch (Exception e)
            {
                if (e.IsCritical())
                    throw;

                Trace.WriteLine("Exception : " + e.Message);
                return Marshal.GetHRForException(e);
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Launch is allowed only if the start program exists under the project folder. Without
        /// NoDebug it also needs a licence feature keyed by the executable name and DebugSymbols
        /// set to true.
        /// </summary>
        public override int QueryDebugLaunch(uint flags, out int fCanLaunch)
        {
            fCanLaunch = 0; //defaults to false

            string executable = GetConfigurationProperty("StartProgram", _PersistStorageType.PST_USER_FILE, true);
            if (!String.IsNullOrEmpty(executable) && File.Exists(Path.Combine(ProjectManager.ProjectFolder, executable)))
            {
                // Every path not granted here leaves fCanLaunch at 0, yet the method still returns
                // S_OK.
                if ((flags & (uint)DebugLaunchFlags.NoDebug) == (uint)DebugLaunchFlags.NoDebug)
                {
                    // no debug was requested -> there is nothing to be started now in addition
                    fCanLaunch = 1;
                }
                else if (UnrealScriptLanguageProviderPackage.LicenseManager.TryEnableUserFeature(Path.GetFileNameWithoutExtension(executable), 40))
                {
                    executable = GetConfigurationProperty("DebugSymbols", _PersistStorageType.PST_USER_FILE, false);
                    bool result;
                    if (!String.IsNullOrEmpty(executable) && Boolean.TryParse(executable, out result) && result)
                        fCanLaunch = 1;
                }
            }

            return VSConstants.S_OK;
        }
    }
}
