namespace Pimp.CodeDom
{
    /// <summary>
    /// Represents a LINQ query continuation.
    /// </summary>
    public class QueryContinuation : IQueryContinuation
    {
        /// <summary>
        /// The body that continues the query under the new variable.
        /// </summary>
        public IQueryBody Body { get; set; }

        public IVariableDeclaration Variable { get; set; }
    }
}
