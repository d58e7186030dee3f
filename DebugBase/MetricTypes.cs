using System;

namespace DebugBase
{
    /// <summary>
    /// Types of debug engines  metrics
    /// </summary>
    public enum MetricTypes
    {
        /// <summary>
        /// Explicit values keep each kind's number fixed even if members are reordered or inserted.
        /// </summary>
        DebugEngine = 0,
        PortSupplier = 1,
        Exception = 2,
        ExpressionEvaluator = 3,
        ExpressionEvaluatorExtension = 4,
        SymbolProvider = 5
    }
}
