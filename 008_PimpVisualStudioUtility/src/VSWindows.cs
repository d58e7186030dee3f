/*
 * Exposes the Solution Explorer tool window by looking it up through a service provider built over
 * the DTE2 automation object.
 */
namespace Pimp.VisualStudio.Utility
{
  using System;
  using Microsoft.VisualStudio.Shell;
  using Microsoft.VisualStudio.Shell.Interop;

  /// <summary>Contains references to certain Visual Studio tool windows.</summary>
  public static class VSWindows
  {
    public static readonly Guid SolutionExplorerGuid = new Guid(ToolWindowGuids80.SolutionExplorer);

    /// <summary>The Solution Explorer Window</summary>
    public static IVsUIHierarchyWindow SolutionExplorer
    {
      get
      {
        // A new ServiceProvider is created on every read, so each access looks the window up
        // again.
        var serviceProvider = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)VSServices.DTE2);
        return VsShellUtilities.GetUIHierarchyWindow(serviceProvider, SolutionExplorerGuid);
      }
    }
  }
}
