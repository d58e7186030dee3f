/*
 * Wraps IVsSolutionBuildManager queries as direct return values. The active configuration and
 * startup project come back null on a failed HRESULT, and the busy and debug-launch checks come
 * back false. Setting the startup project throws on failure instead. IVsProjectExtensions calls
 * FindActiveProjectCfg here to get a project's active configuration.
 */
using System;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Pimp.VisualStudio.Utility.Extensions
{
    public static class IVsSolutionBuildManagerExtensions
    {
        public static IVsProjectCfg FindActiveProjectCfg(this IVsSolutionBuildManager buildManager, IVsHierarchy project)
        {
            var projectcfg = new IVsProjectCfg[1];
            // Passes zero for the two leading pointer arguments; the single-slot array receives
            // the configuration.
            var hr = buildManager.FindActiveProjectCfg(IntPtr.Zero, IntPtr.Zero, project, projectcfg);
            return ErrorHandler.Succeeded(hr) ? projectcfg[0] : null;
        }

        public static IVsProject GetStartupProject(this IVsSolutionBuildManager buildManager)
        {
            IVsHierarchy project;
            var hr = buildManager.get_StartupProject(out project);
            // The returned hierarchy is cast to IVsProject, which throws InvalidCastException if
            // it does not implement that interface.
            return ErrorHandler.Succeeded(hr) ? (IVsProject)project : null;
        }

        public static void SetStartupProject(this IVsSolutionBuildManager buildManager, IVsProject project)
        {
            ErrorHandler.ThrowOnFailure(buildManager.set_StartupProject(project.AsHierarchy()));
        }

        public static bool IsBusy(this IVsSolutionBuildManager buildManager)
        {
            int busy;
            var hr = buildManager.QueryBuildManagerBusy(out busy);
            // A failed query is reported as not busy.
            return ErrorHandler.Succeeded(hr) ? busy != 0 : false;
        }

        public static bool CanLaunchDebugger(this IVsSolutionBuildManager buildManager, __VSDBGLAUNCHFLAGS launchFlags)
        {
            int canLaunch;
            var hr = buildManager.QueryDebugLaunch((uint)launchFlags, out canLaunch);
            return ErrorHandler.Succeeded(hr) ? canLaunch != 0 : false;
        }
    }
}
