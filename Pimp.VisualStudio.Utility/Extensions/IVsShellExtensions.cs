/*
 * Reports whether a package with the given GUID is loaded: true only when the shell call succeeds
 * and also hands back a package object.
 */
using System;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Pimp.VisualStudio.Utility.Extensions
{
    public static class IVsShellExtensions
    {
        public static bool IsPackageLoaded(this IVsShell shell, Guid packageGuid)
        {
            IVsPackage package;
            return ErrorHandler.Succeeded(shell.IsPackageLoaded(ref packageGuid, out package)) && package != null;
        }
    }
}
