namespace Pimp.VisualStudio.Utility.Extensions
{
  using System;
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.Shell.Interop;

  /// <summary>
  /// Helper extensions for <see cref="IVsShell"/> instances.
  /// </summary>
  public static class IVsShellExtensions
  {
    /// <summary>Indicates whether or not the specified package is loaded.</summary>
    /// <param name="shell">The <see cref="IVsShell"/> service instance.</param>
    /// <param name="packageGuid">The package GUID to check.</param>
    /// <returns>True if the package is loaded; Otherwise, false.</returns>
    public static bool IsPackageLoaded(this IVsShell shell, Guid packageGuid)
    {
      IVsPackage package;
      // A failed query is reported as not loaded instead of throwing.
      if (ErrorHandler.Failed(shell.IsPackageLoaded(ref packageGuid, out package)))
      {
        return false;
      }

      return package != null;
    }
  }
}
