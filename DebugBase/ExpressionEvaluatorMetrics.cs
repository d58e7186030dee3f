namespace DebugBase
{
    /// <summary>
    /// This class contains the list of expression evaluator specific metrics a given debug engine.
    /// </summary>
    public static class ExpressionEvaluatorMetrics
    {
        //This string value contains the CLSID of the expression evaluator.
        public const string MetricEngine = "Engine";

        //This boolean indicates if the expression evaluator should be pre-loaded into a language context before parsing or not.
        public const string MetricPreloadModules = "PreloadModules";

        /// <summary>
        /// Like the other metrics here, this is a const whose value is compiled into every caller.
        /// </summary>
        public const string MetricThisObjectName = "";
    }
}
