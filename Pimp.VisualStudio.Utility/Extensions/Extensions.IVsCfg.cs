/*
 * Reads a configuration's display name, such as "Debug|x86", and splits it at the first bar into a
 * configuration part ("Debug") and a platform part ("x86"). Both getters return null when the
 * display name can't be read.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using System;

namespace Pimp.VisualStudio.Utility.Extensions {
    public static class IVsCfgExtensions {

        public static string GetDisplayName(this IVsCfg config) {
            string name;
            // A failed HRESULT becomes null rather than an exception.
            if (ErrorHandler.Succeeded(config.get_DisplayName(out name))) {
                return name;
            }

            return null;
        }

        public static string GetConfigName(this IVsCfg config) {
            string name = config.GetDisplayName();
            if (name == null) {
                return null;
            }

            int index = name.IndexOf('|');
            // With no bar, the whole name is the configuration, while GetPlatformName returns null
            // for the same name.
            if (index < 0) {
                return name;
            }

            return name.Substring(0, index);
        }

        public static string GetPlatformName(this IVsCfg config) {
            string name = config.GetDisplayName();
            if (name == null) {
                return null;
            }

            int index = name.IndexOf('|');
            if (index < 0) {
                return null;
            }

            return name.Substring(index + 1);
        }
    }
}
