namespace DebugBase
{
    /// <summary>
    /// Each ...Supported boolean pairs with an ...EntryPoint string naming what the extension
    /// implements for that capability.
    /// </summary>
    public static class ExpressionEvaluatorExtensionMetrics
    {
        //This string identifies metric for the DLL to load.
        public const string MetricExtensionDll = "";

        //This boolean indicates that this engine has the capability of displaying a special set of registers.
        public const string MetricExtensionRegistersSupported = "";

        //This string identifies metric for the Expression Evaluator extension's ExprExtentionRegistersNames to implement.
        public const string MetricExtensionRegistersEntryPoint = "";

        //This boolean indicates that this engine has the capability of displaying a special set of built-in types.
        public const string MetricExtensionTypesSupported = "";

        //This string identifies metric for the Expression Evaluator extension's types entry point to implement.
        public const string MetricExtensionTypesEntryPoint = "";
    }
}
