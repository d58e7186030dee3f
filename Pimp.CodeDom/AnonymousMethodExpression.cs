/*
 * Expression node for an anonymous method, made of a block body, a delegate type, a return type
 * and a list of parameter declarations.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public sealed class AnonymousMethodExpression : Expression, IAnonymousMethodExpression
    {
        /// <summary>
        /// Created once in the constructor, and Parameters returns this same list, so callers add
        /// parameters to it in place.
        /// </summary>
        private List<IParameterDeclaration> _parameters;

        public AnonymousMethodExpression()
        {
            _parameters = new List<IParameterDeclaration>();
        }

        public IBlockStatement Body
        {
            get;
            set;
        }

        public IType DelegateType
        {
            get;
            set;
        }

        public ICollection<IParameterDeclaration> Parameters
        {
            get
            {
                return _parameters;
            }
        }

        public IMethodReturnType ReturnType
        {
            get;
            set;
        }
    }
}
