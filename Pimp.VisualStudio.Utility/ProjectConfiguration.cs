/*
 * Holds an `IVsCfg` and exposes its display name through the configuration extension call.
 */
using Microsoft.VisualStudio.Shell.Interop;
using Pimp.VisualStudio.Utility.Extensions;

namespace Pimp.VisualStudio.Utility
{
    public class ProjectConfiguration
    {
        public ProjectConfiguration(IVsCfg config)
        {
            Config = config;
        }

        public IVsCfg Config { get; private set; }

        public string DisplayName
        {
            get { return Config.GetDisplayName(); }
        }
    }
}
