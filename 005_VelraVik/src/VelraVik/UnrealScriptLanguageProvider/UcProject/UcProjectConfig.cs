/*
 * Turns the per-user settings of an UnrealScript project configuration into a debugger launch
 * request, and decides whether a launch is currently allowed. DebugLaunch first resolves the
 * executable and working directory. It then appends command-line switches in a fixed order and
 * passes a single target to the shell debugger, using the project's own debug engine and port
 * supplier. QueryDebugLaunch is the gate: StartProgram must name an existing file relative to the
 * project folder, and a debug (not NoDebug) launch also needs a license feature check and
 * DebugSymbols set to true.
 */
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
    internal class UcProjectConfig : ProjectConfig
    {
        internal UcProjectConfig(UcProjectNode project, string configuration, string platform)
            : base(project, configuration, platform)
        {
        }

        /// <summary>
        /// Hides the base property with the narrower type; the constructor only accepts a
        /// UcProjectNode, so the cast relies on the base returning that same node.
        /// </summary>
        public new UcProjectNode ProjectManager
        {
            get { return (UcProjectNode) base.ProjectManager; }
        }

        public override int DebugLaunch(uint grfLaunch)
        {
            // The raw flag word is kept as-is and handed back to the debugger unchanged at the
            // end, after also gating the -VADEBUG switch.
            DebugLaunchFlags launchFlags = (DebugLaunchFlags)grfLaunch;

            try
            {
                DebugTargetInfo dbgInfo = new DebugTargetInfo();
                dbgInfo.LaunchOperation = DebugLaunchOperation.CreateProcess;

                // A non-empty StartProgram is resolved against the project folder, e.g.
                // "Binaries\Game.exe" under C:\Proj gives C:\Proj\Binaries\Game.exe; Path.Combine
                // returns the value unchanged if it is already rooted.
                string configValue = this.GetConfigurationProperty("StartProgram", _PersistStorageType.PST_USER_FILE, true);
                if (string.IsNullOrEmpty(configValue))
                {
                    // use the output assemply of this project
                    dbgInfo.Executable = ProjectManager.GetOutputAssembly(this.ConfigName, this.Platform);
                }
                else
                {
                    string workingDir = ProjectManager.ProjectFolder;
                    dbgInfo.Executable = Path.Combine(workingDir, configValue);
                }

                // Get the Working Directory setting and pass it to the debugger
                configValue = this.GetConfigurationProperty("WorkingDirectory", _PersistStorageType.PST_USER_FILE, false);
                // With no WorkingDirectory set, the game runs from the folder containing the
                // resolved executable.
                if (string.IsNullOrEmpty(configValue))
                    dbgInfo.CurrentDirectory = Path.GetDirectoryName(dbgInfo.Executable);
                else
                    dbgInfo.CurrentDirectory = configValue;

                // Startup map
                configValue = this.GetConfigurationProperty("LoadMapAtStartup", _PersistStorageType.PST_USER_FILE, false);
                bool result;
                // Every boolean setting here follows the same pattern: only a value
                // Boolean.TryParse accepts as true ("true" in any case) enables it, and an empty
                // or unparsable value counts as false.
                if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out result) && result)
                {
                    configValue = this.GetConfigurationProperty("StartupMap", _PersistStorageType.PST_USER_FILE, false);
                    if (!String.IsNullOrEmpty(configValue))
                    {
                        // The map must be the first token appended, because the game type is glued
                        // straight onto it, e.g. StartupMap "DM-Deck" and UserGameType
                        // "MyGame.MyGameInfo" give " DM-Deck?game=MyGame.MyGameInfo"; the game
                        // type is ignored when no map is set.
                        dbgInfo.Arguments += " " + configValue;

                        // Load game type
                        configValue = this.GetConfigurationProperty("LoadGameType", _PersistStorageType.PST_USER_FILE, false);
                        if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out result) && result)
                        {
                            configValue = this.GetConfigurationProperty("UserGameType", _PersistStorageType.PST_USER_FILE, false);
                            if (!String.IsNullOrEmpty(configValue))
                            {
                                dbgInfo.Arguments += "?game=" + configValue;
                            }
                        }
                    }
                }

                // Debugging
                if ((launchFlags & DebugLaunchFlags.NoDebug) == 0)
                {
                    // Enable debugging symbols
                    configValue = this.GetConfigurationProperty("DebugSymbols", _PersistStorageType.PST_USER_FILE, false);
                    // Only reached when the launch is not NoDebug (start without debugging), so
                    // -VADEBUG is added only for real debug sessions with DebugSymbols enabled.
                    if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out result) && result)
                    {
                        dbgInfo.Arguments += " -VADEBUG";
                    }
                }

                // Sound
                configValue = this.GetConfigurationProperty("NoSound", _PersistStorageType.PST_USER_FILE, false);
                if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out result) && result)
                {
                    dbgInfo.Arguments += " -nosound";
                }

                // Startup movies
                configValue = this.GetConfigurationProperty("NoStartupMovies", _PersistStorageType.PST_USER_FILE, false);
                if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out result) && result)
                {
                    dbgInfo.Arguments += " -nomoviestartup";
                }

                // Use unpublished
                configValue = this.GetConfigurationProperty("UseUnpublished", _PersistStorageType.PST_USER_FILE, false);
                if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out result) && result)
                {
                    dbgInfo.Arguments += " -useunpublished";
                }

                // Windowed mode
                configValue = this.GetConfigurationProperty("ForceWindowedMode", _PersistStorageType.PST_USER_FILE, false);
                // Width and height are only emitted in windowed mode and are appended without
                // validation, e.g. 1280 and 720 give " -windowed -resx=1280 -resy=720".
                if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out result) && result)
                {
                    dbgInfo.Arguments += " -windowed";

                    configValue = this.GetConfigurationProperty("WindowWidth", _PersistStorageType.PST_USER_FILE, false);
                    if (!String.IsNullOrEmpty(configValue))
                    {
                        dbgInfo.Arguments += " -resx=" + configValue;
                    }
                    configValue = this.GetConfigurationProperty("WindowHeight", _PersistStorageType.PST_USER_FILE, false);
                    if (!String.IsNullOrEmpty(configValue))
                    {
                        dbgInfo.Arguments += " -resy=" + configValue;
                    }
                }

                // Log window
                configValue = this.GetConfigurationProperty("ShowLogWindow", _PersistStorageType.PST_USER_FILE, false);
                // The console position switches only accompany -log; the X and Y values are each
                // optional.
                if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out result) && result)
                {
                    dbgInfo.Arguments += " -log";

                    configValue = this.GetConfigurationProperty("LogWindowX", _PersistStorageType.PST_USER_FILE, false);
                    if (!String.IsNullOrEmpty(configValue))
                    {
                        dbgInfo.Arguments += " -ConsolePosX=" + configValue;
                    }
                    configValue = this.GetConfigurationProperty("LogWindowY", _PersistStorageType.PST_USER_FILE, false);
                    if (!String.IsNullOrEmpty(configValue))
                    {
                        dbgInfo.Arguments += " -ConsolePosY=" + configValue;
                    }
                }
                configValue = this.GetConfigurationProperty("LogToFile", _PersistStorageType.PST_USER_FILE, false);
                // Independent of ShowLogWindow, so both " -log" and " -log=\"...\"" can appear;
                // the path is quoted so a file name with spaces stays one argument.
                if (!String.IsNullOrEmpty(configValue) && Boolean.TryParse(configValue, out result) && result)
                {
                    configValue = this.GetConfigurationProperty("LogFile", _PersistStorageType.PST_USER_FILE, false);
                    if (!String.IsNullOrEmpty(configValue))
                    {
                        dbgInfo.Arguments += " -log=\"" + configValue + "\"";
                    }
                }

                // Free-form CmdArgs go last, after every generated switch.
                configValue = this.GetConfigurationProperty("CmdArgs", _PersistStorageType.PST_USER_FILE, false);
                if (!String.IsNullOrEmpty(configValue))
                {
                    dbgInfo.Arguments += " " + configValue;
                }

                // Remote debug machine
                configValue = this.GetConfigurationProperty("RemoteDebugMachine", _PersistStorageType.PST_USER_FILE, false);
                if (configValue != null && configValue.Length > 0)
                {
                    dbgInfo.RemoteMachine = configValue;
                }
                dbgInfo.SendToOutputWindow = false;

                // Setup the debug engines for unreal
                dbgInfo.DebugEngines = new Guid[] { typeof(UcDebugEngine).GUID };
                // The engine list holds only the UcDebugEngine, and both GUIDs come from the
                // classes' Guid attributes, so the launch goes through the project's own debugger
                // rather than a native one.
                dbgInfo.PortSupplier = typeof(UcDebugPortSupplier).GUID;

                dbgInfo.LaunchFlags = launchFlags;

                VSServices.ShellDebugger.LaunchDebugTargets(new DebugTargetInfo[] { dbgInfo });
            }
            catch (Exception e)
            {
                // Critical exceptions propagate; any other failure is traced and turned into an
                // HRESULT so the shell sees an error code instead of an exception.
                if (e.IsCritical())
                    throw;

                Trace.WriteLine("Exception : " + e.Message);
                return Marshal.GetHRForException(e);
            }
            return VSConstants.S_OK;
        }

        public override int QueryDebugLaunch(uint flags, out int fCanLaunch)
        {
            fCanLaunch = 0; //defaults to false

            string executable = GetConfigurationProperty("StartProgram", _PersistStorageType.PST_USER_FILE, true);
            // Unlike DebugLaunch there is no fallback to the output assembly here: an empty
            // StartProgram, or one that does not exist under the project folder, leaves fCanLaunch
            // at 0.
            if (!String.IsNullOrEmpty(executable) && File.Exists(Path.Combine(ProjectManager.ProjectFolder, executable)))
            {
                if ((flags & (uint)DebugLaunchFlags.NoDebug) == (uint)DebugLaunchFlags.NoDebug)
                {
                    // no debug was requested -> there is nothing to be started now in addition
                    fCanLaunch = 1;
                }
                else if (UnrealScriptLanguageProviderPackage.LicenseManager.TryEnableUserFeature(Path.GetFileNameWithoutExtension(executable), 40))
                {
                    // The variable is reused for the DebugSymbols value. A debug launch needs the
                    // license feature keyed by the executable's bare name ("Binaries\Game.exe"
                    // gives "Game") to succeed and DebugSymbols to be true.
                    executable = GetConfigurationProperty("DebugSymbols", _PersistStorageType.PST_USER_FILE, false);
                    bool result;
                    if (!String.IsNullOrEmpty(executable) && Boolean.TryParse(executable, out result) && result)
                        fCanLaunch = 1;
                }
            }

            // Always succeeds; the answer is carried only in fCanLaunch.
            return VSConstants.S_OK;
        }
    }
}
