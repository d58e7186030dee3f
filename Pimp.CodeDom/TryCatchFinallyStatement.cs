/*
 * A protected block with its handlers: the Try block, catch clauses in order in a list that starts
 * empty, and Fault and Finally blocks that stay null unless set.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public sealed class TryCatchFinallyStatement : Statement, ITryCatchFinallyStatement
    {
        private List<ICatchClause> _catchClauses;

        public TryCatchFinallyStatement()
        {
            _catchClauses = new List<ICatchClause>();
        }

        public ICollection<ICatchClause> CatchClauses
        {
            get { return _catchClauses; }
        }

        public IBlockStatement Fault { get; set; }

        public IBlockStatement Finally { get; set; }

        public IBlockStatement Try { get; set; }
    }
}
