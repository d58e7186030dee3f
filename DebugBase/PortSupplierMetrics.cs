using System.Collections.Generic;

namespace DebugBase
{
    /// <summary>
    /// List of port supplier metrics
    /// </summary>
    public static class PortSupplierMetrics
    {
        //Describes the port picker window script.
        public const string MetricPortPickerCLSID = "";

        //This boolean value indicates if users can enter a port that doesn't exist in the dialog.
        public const string MetricDisallowUserEnteredPorts = "";

        //Indicates the pid base of a port supplier.
        public const string MetricPidBase = "";
    }
}
