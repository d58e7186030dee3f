/*
 * Expression node grouping an ordered list of expressions. The list is created empty and edited in
 * place through Expressions.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public sealed class BlockExpression : Expression, IBlockExpression
    {
        private List<IExpression> _expressions;

        public BlockExpression()
        {
            _expressions = new List<IExpression>();
        }

        public ICollection<IExpression> Expressions
        {
            get 
            {
                return _expressions;
            }
        }
    }
}
