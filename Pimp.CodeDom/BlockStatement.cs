/*
 * Statement node holding an ordered list of statements. The list is created empty in the
 * constructor and edited in place through Statements.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public sealed class BlockStatement : Statement, IBlockStatement
    {
        private List<IStatement> _statements;
        public BlockStatement()
        {
            _statements = new List<IStatement>();
        }

        public ICollection<IStatement> Statements
        {
            get 
            {
                return _statements;
            }
        }
    }
}
