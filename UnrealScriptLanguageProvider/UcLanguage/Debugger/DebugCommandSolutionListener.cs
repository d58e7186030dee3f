/*
 * Registers a start-debugging menu command and, when it is invoked, launches the startup project's
 * game executable under the UnrealScript debug engine. The constructor adds a
 * StartDebugMenuCommand with StartDebugCallback as its handler. The command's Visible, Enabled and
 * OleStatus getters are re-evaluated on every query, so the button appears only for a
 * .vcproj/.vcxproj startup project while the debugger is in design mode. The callback resolves the
 * executable from the active configuration and saves modified UnrealScript documents. It then
 * checks the compiled .u packages for debug info, may offer a rebuild, and finally hands a
 * DebugTargetInfo to the shell debugger. DebugEventArgs wraps a DebugEventBase for event handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Pimp.VisualStudio.Utility;
using Pimp.VisualStudio.Utility.Extensions;
using DebugBase;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using System.Threading;
using System.Diagnostics;
using System.IO;
using EnvDTE80;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
    public class DebugCommandSolutionListener
    {
        #region Fields
        /// <summary>
        /// Set only when the menu command service is available; otherwise it stays null and no
        /// button is registered.
        /// </summary>
        private OleMenuCommand _startDebugCommand;
        #endregion

        #region Constructor
        public DebugCommandSolutionListener(System.IServiceProvider serviceProvider)
        {
            try
            {
                // The as-cast yields null if the service is not an OleMenuCommandService, in which
                // case nothing is added and no error is shown.
                var menuCommandService = serviceProvider.GetService<IMenuCommandService>() as OleMenuCommandService;
                    
                if (menuCommandService != null)
                {
                    _startDebugCommand = new StartDebugMenuCommand(StartDebugCallback);
                    menuCommandService.AddCommand(_startDebugCommand);
                }
            }
            catch(Exception ex)
            {
                // A failure during registration is shown to the user with its stack trace instead
                // of escaping the constructor.
                MessageBox.Show(ex.Message + "\n\n" + ex.StackTrace, "An exception occurred");
            }
        }
        #endregion

        #region Utility Functions

        /// <summary>
        /// Walks project, configuration manager, active configuration in turn and returns null at
        /// the first missing link; the callback treats null as a reason to do nothing.
        /// </summary>
        private static EnvDTE.Properties GetDtePropertiesFromHierarchy(IVsHierarchy hierarchy)
        {
            var project = hierarchy.GetExtensibilityObject() as EnvDTE.Project;

            if (project == null)
                return null;

            var configManager = project.ConfigurationManager;

            if (configManager == null)
                return null;

            var configuration = configManager.ActiveConfiguration;

            if (configuration == null)
                return null;

            return configuration.Properties;
        }

        #endregion

        #region startDebug button
        private void StartDebugCallback(object sender, EventArgs e)
        {
            IVsSolutionBuildManager solutionBuildManager = VSServices.SolutionBuildManager;

            // Without a startup project hierarchy the click silently does nothing.
            var startupIVsHierarchy = solutionBuildManager.GetStartupProject().AsHierarchy();
            if (startupIVsHierarchy == null)
                return;

            var properties = GetDtePropertiesFromHierarchy(startupIVsHierarchy);
            if (properties == null)
                return;

            // Missing or non-string properties become empty strings, so later calls such as
            // ToLowerInvariant and += never see null.
            var commandArgs = (properties.GetProperty("CommandArguments") as string) ?? string.Empty;
            var command = (properties.GetProperty("Command") as string) ?? string.Empty;
            var workingDirectory = (properties.GetProperty("WorkingDirectory") as string) ?? string.Empty;

            IVsProjectCfg2 activeConfiguration = solutionBuildManager.FindActiveProjectCfg(startupIVsHierarchy) as IVsProjectCfg2;
            if (activeConfiguration == null)
                return;

            // An empty command or the literal text $(TargetPath) is replaced by the key output of
            // the active configuration's Built output group, the file the project build produces.
            if (string.IsNullOrEmpty(command) || command == "$(TargetPath)")
            {
                IVsOutputGroup outputGroup;
                if (ErrorHandler.Failed(activeConfiguration.OpenOutputGroup("Built", out outputGroup)))
                    return;

                if (ErrorHandler.Failed(outputGroup.get_KeyOutput(out command)))
                    return;
            }

            // Stops unless the resolved path names an existing file, so the launch and the script
            // check below work on a real executable.
            if (!File.Exists(command))
                return;

            string ucgameVersion = null;

            if (!string.IsNullOrEmpty(command))
                ucgameVersion = Path.GetFileNameWithoutExtension(command);

            if (!UnrealScriptLanguageProviderPackage.LicenseManager.TryEnableUserFeature(ucgameVersion, 40))
                return;

            // Called without UI, so a missing Script folder is treated as up to date rather than
            // prompting for a folder.
            var scriptsAreUpToDate = AreScriptsUpToDate(command, false);

            // Null means the game root directory could not be found; the launch is abandoned.
            if (!scriptsAreUpToDate.HasValue)
                return;

            if (!scriptsAreUpToDate.Value)
            {
                var result = MessageBox.Show(
                    "The game scripts are out of date or were not built with debug info.\n" +
                    "Would you like to build scripts now?\n\n" +
                    string.Format(System.Globalization.CultureInfo.CurrentUICulture, "Yes: Run '{0} make -full -debug'\n", Path.GetFileName(command)) +
                    "No: Continue to launch the game for debugging\n" +
                    "Cancel: Do nothing",
                    "nFringe UnrealScript Debugger",
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button1
                );

                switch (result)
                {
                    case DialogResult.No:
                        break;

                    case DialogResult.Yes:
                        // Yes runs the executable with make -full -debug through the shell on a
                        // separate thread, which receives the path as its start argument. The
                        // callback then returns without launching the debugger, so debugging must
                        // be started again after the build.
                        new Thread(delegate(object gameExecutable) {
                            Process.Start(new ProcessStartInfo((string)gameExecutable, "make -full -debug") { UseShellExecute = true });
                        }).Start(command);
                        return;

                    case DialogResult.Cancel:
                        return;
                }
            }

            // The case-insensitive check keeps the flag from being added twice; the leading space
            // separates it, e.g. "-log" becomes "-log -vadebug" and "" becomes " -vadebug".
            if (!commandArgs.ToLowerInvariant().Contains("-vadebug"))
                commandArgs += " -vadebug";

            try
            {
                // Names UcDebugEngine as the only engine and UcDebugPortSupplier as port supplier,
                // by their type GUIDs, so the shell debugger creates the game process through
                // them.
                var target = new DebugTargetInfo
                {
                    Arguments = commandArgs,
                    CurrentDirectory = workingDirectory,
                    Executable = command,
                    LaunchOperation = DebugLaunchOperation.CreateProcess,
                    DebugEngines = new Guid[] { typeof(UcDebugEngine).GUID },
                    PortSupplier = typeof(UcDebugPortSupplier).GUID,
                    LaunchFlags = DebugLaunchFlags.None
                };

                VSServices.ShellDebugger.LaunchDebugTargets(new DebugTargetInfo[] { target });
            }
            catch (Exception ex)
            {
                // Launch failures go only to the trace output; the user sees no message.
                Trace.WriteLine("Exception : " + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Utility function to save modified UnrealScript documents.
        /// </summary>
        private static void SaveAllOpenScripts()
        {
            EnvDTE80.DTE2 dte = VSServices.DTE2;

            if (dte == null)
                return;

            var documents = dte.Documents;

            if (documents == null)
                return;

            // OfType skips items that are not Documents, and each document has its own try block
            // so one failed save does not stop the rest.
            foreach (EnvDTE.Document document in documents.OfType<EnvDTE.Document>())
            {
                try
                {
                    if (document.Saved)
                        continue;

                    // Only documents with unsaved changes whose language is UnrealScript are
                    // saved.
                    if (document.Language != "UnrealScript")
                        continue;

                    document.Save(string.Empty);
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns null when the game directory cannot be determined and false when any .u package
        /// lacks debug info. It returns true when all packages have debug info, or when no Script
        /// folder is found and showUI is false. Open scripts are saved first.
        /// </summary>
        private static bool? AreScriptsUpToDate(string gameExecutablePath, bool showUI)
        {
            SaveAllOpenScripts();

            // Assumes the executable sits two levels below the game root: for
            // Root\Binaries\MyGame.exe this yields Root.
            var gameDirectory = Directory.GetParent(gameExecutablePath).Parent;
            if (!gameDirectory.Exists)
                return null;

            string gamename = Path.GetFileNameWithoutExtension(gameExecutablePath);

            // Takes the first child of the root that contains a Script folder and whose name is a
            // case-insensitive prefix or suffix of the executable name. For MyGame, a child named
            // Engine is skipped and a child named MyGame matches.
            gameDirectory = gameDirectory.GetDirectories().Where(child => child.GetDirectories("Script").Length != 0).FirstOrDefault(child => gamename.StartsWith(child.Name, StringComparison.OrdinalIgnoreCase) || gamename.EndsWith(child.Name, StringComparison.OrdinalIgnoreCase));

            if (gameDirectory != null)
                gameDirectory = gameDirectory.GetDirectories("Script").FirstOrDefault();

            if (gameDirectory == null)
            {
                // Without UI a missing Script folder counts as up to date, so debugging proceeds
                // with no rebuild prompt.
                if (!showUI)
                    return true;

                // Script directory not found - get user to choose a directory
                var fbd = new FolderBrowserDialog
                {
                    SelectedPath = Directory.GetParent(gameExecutablePath).Parent.FullName,
                    Description = "The nFringe UnrealScript module was unable to find your game's scripts. Please select the folder containing your game's scripts."
                };
                // OK with an existing folder uses that folder as the script directory; Cancel or
                // any other result gives null.
                switch (fbd.ShowDialog())
                {
                    case DialogResult.OK:
                        gameDirectory = new DirectoryInfo(fbd.SelectedPath);
                        if (!gameDirectory.Exists)
                            return null;
                        break;
                    case DialogResult.Cancel:
                    default:
                        return null;
                }
            }

            // Only .u files directly in the script folder are checked, not subfolders.
            IEnumerable<FileInfo> scripts = gameDirectory.GetFiles("*.u");

            // All returns true for an empty sequence, so a folder with no .u packages counts as up
            // to date.
            return (scripts ?? Enumerable.Empty<FileInfo>()).All(script => IsScriptUpToDate(script.FullName));
        }

        private static bool IsScriptUpToDate(string script)
        {
            // A missing package or one without debug info makes the whole check false.
            if (!File.Exists(script))
                return false;

            if (!UpkUtilities.PackageHasDebugInfo(script))
                return false;

            return true;
        }
    }

    /// <summary>
    /// Carries a single DebugEventBase; the private setter keeps it fixed after construction.
    /// </summary>
    public class DebugEventArgs : EventArgs
    {
        public DebugEventArgs(DebugBase.DebugEventBase debugEvent)
        {
            Event = debugEvent;
        }

        public DebugBase.DebugEventBase Event { get; private set; }
    }

    public sealed class StartDebugMenuCommand : OleMenuCommand
    {
        /// <summary>
        /// Binds the handler to the start-debug command ID in the package's command set.
        /// </summary>
        public StartDebugMenuCommand(EventHandler invokeHandler)
            : base(invokeHandler, new CommandID(GuidList.guidUnrealScriptLanguageProviderCmdSet, CommandIdList.cmdidStartDebug)) { }

        /// <summary>
        /// Recomputed on every query, and the empty setter ignores assignments, so enabled state
        /// cannot be forced from outside. The license check runs only when the button is visible
        /// and the build manager is idle.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                if (!Visible)
                    return false;

                if (VSServices.SolutionBuildManager.IsBusy())
                    return false;

                if (!UnrealScriptLanguageProviderPackage.LicenseManager.TryEnableUserFeature(null, 40))
                    return false;

                return true;
            }
            set { }
        }

        /// <summary>
        /// When not enabled the command reports itself invisible rather than greyed out, so the
        /// button is hidden whenever any Enabled check fails.
        /// </summary>
        public override int OleStatus
        {
            get
            {
                OLECMDF status = 0;

                if (Supported)
                    status |= OLECMDF.OLECMDF_SUPPORTED;

                if (Enabled)
                    status |= OLECMDF.OLECMDF_ENABLED;
                else
                    status |= OLECMDF.OLECMDF_INVISIBLE;

                return (int) status;
            }
        }

        public override bool Supported
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Visible only when the startup project file ends in .vcproj or .vcxproj and the debugger
        /// is in design mode, meaning no debugging session is running or in break mode.
        /// </summary>
        public override bool Visible
        {
            get
            {
                // Determine if we're in Unreal project
                IVsSolutionBuildManager solutionBuildManager = VSServices.SolutionBuildManager;

                if (solutionBuildManager == null)
                    return false;

                var startupProject = solutionBuildManager.GetStartupProject();
                if (startupProject == null)
                    return false;

                var projectFile = startupProject.GetProjectFileName();
                if (string.IsNullOrEmpty(projectFile))
                    return false;

                if (!projectFile.EndsWith(".vcproj", StringComparison.OrdinalIgnoreCase) && !projectFile.EndsWith(".vcxproj", StringComparison.OrdinalIgnoreCase))
                    return false;

                var debugger = VSServices.ShellDebugger;
                if (debugger == null)
                    return false;

                if (debugger.GetInternalDebugMode() != DBGMODE.DBGMODE_Design)
                    return false;

                return true;
            }
            set { }
        }
    }
}
