using System.Collections.Generic;

namespace Pimp.CodeDom
{
    /// <summary>
    /// A query body: its clauses in order, then the final operation and an optional continuation.
    /// </summary>
    public class QueryBody : IQueryBody
    {
        private List<IQueryClause> _clauses;

        public QueryBody()
        {
            _clauses = new List<IQueryClause>();
        }

        public ICollection<IQueryClause> Clauses { get { return _clauses; } }

        /// <summary>
        /// Gets or sets a continuation that this body is a part of.
        /// </summary>
        public IQueryContinuation Continuation { get; set; }

        /// <summary>
        /// The closing operation, for example a select.
        /// </summary>
        public IQueryOperation Operation { get; set; }
    }
}
