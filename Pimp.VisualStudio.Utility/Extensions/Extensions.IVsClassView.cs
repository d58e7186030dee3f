/*
 * Exposes an IVsClassView as an IVsNavigationTool through a direct cast, which throws if the
 * interface isn't supported.
 */
using Microsoft.VisualStudio.Shell.Interop;

namespace Pimp.VisualStudio.Utility.Extensions {

    public static class IVsClassViewExtensions {

        public static IVsNavigationTool AsNavigationTool(this IVsClassView classView) {
            return (IVsNavigationTool)classView;
        }
    }
}
