/*
 * Expression node that invokes a delegate target with argument expressions. The arguments are held
 * in a list that is created empty in the constructor and filled in place through Arguments.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public sealed class DelegateInvokeExpression : Expression, IDelegateInvokeExpression
    {
        private List<IExpression> _arguments;

        public DelegateInvokeExpression()
        {
            _arguments = new List<IExpression>();
        }

        public ICollection<IExpression> Arguments
        {
            get 
            {
                return _arguments;
            }
        }

        public IExpression Target
        {
            get;
            set;
        }
    }
}
