/*
 * Expression node for a lambda whose body is a single expression. Its parameters are variable
 * declarations, kept in a list that is created empty in the constructor.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public sealed class LambdaExpression : Expression, ILambdaExpression
    {
        private List<IVariableDeclaration> _parameters;

        public LambdaExpression()
        {
            _parameters = new List<IVariableDeclaration>();
        }

        public IExpression Body
        {
            get;
            set;
        }

        public ICollection<IVariableDeclaration> Parameters
        {
            get 
            {
                return _parameters;
            }
        }
    }
}
