using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;

namespace Pimp.VisualStudio.Utility {
    /// <summary>
    /// Provides access to specific Visual Studio Windows.
    /// </summary>
    public static class VSWindows {

        /// <summary>
        /// GUID of the Visual Studio SolutionExplorer tool window.
        /// </summary>
        public static readonly Guid SolutionExplorerGuid = new Guid(ToolWindowGuids80.SolutionExplorer);

        /// <summary>
        /// Gets the Visual Studio Solution Explorer window.
        /// </summary>
        public static IVsUIHierarchyWindow SolutionExplorer {
            // VSServices.DTE2 is cast to the OLE service provider interface so a managed
            // ServiceProvider can wrap it; a new wrapper is built on every get.
            get { return VsShellUtilities.GetUIHierarchyWindow(new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)VSServices.DTE2), SolutionExplorerGuid); }
        }
    }
}
