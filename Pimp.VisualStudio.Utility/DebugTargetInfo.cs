using System;
using DebugBase;

namespace Pimp.VisualStudio.Utility
{
    /// <summary>
    /// Managed description of one debug target, copied field by field into a VsDebugTargetInfo2
    /// by IVsDebugger2Extensions.LaunchDebugTargets. DebugEngines must be set before the launch.
    /// </summary>
    public class DebugTargetInfo
    {
        public string Arguments { get; set; }

        public string CurrentDirectory { get; set; }

        public string Environment { get; set; }

        public string Executable { get; set; }

        public string Options { get; set; }

        public string PortName { get; set; }

        public string RemoteMachine { get; set; }

        public DebugLaunchOperation LaunchOperation { get; set; }

        public uint ProcessId { get; set; }

        public bool SendToOutputWindow { get; set; }

        public Guid PortSupplier { get; set; }

        public Guid ProcessLanguage { get; set; }

        public DebugLaunchFlags LaunchFlags { get; set; }

        public Guid[] DebugEngines { get; set; }
    }
}
