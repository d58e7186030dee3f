/*
 * Models a call as the expression naming the method plus an ordered list of argument expressions
 * that can grow after construction.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public sealed class MethodInvokeExpression : Expression, IMethodInvokeExpression
    {
        private List<IExpression> _arguments;

        public MethodInvokeExpression()
        {
            _arguments = new List<IExpression>();
        }

        /// <summary>
        /// The cast to IEnumerable picks the sequence overload instead of calling this one again;
        /// calling it with no arguments gives an empty list.
        /// </summary>
        public MethodInvokeExpression(IExpression method, params IExpression[] arguments)
            : this(method, (IEnumerable<IExpression>)arguments)
        {
        }

        public MethodInvokeExpression(IExpression method, IEnumerable<IExpression> arguments)
        {
            this.Method = method;
            // The arguments are copied into a new list, so later changes to the caller's array or
            // sequence don't reach this node.
            _arguments = new List<IExpression>(arguments);
        }

        /// <summary>
        /// Gets a collection of arguments.
        /// </summary>
        public ICollection<IExpression> Arguments
        {
            get { return _arguments; }
        }

        /// <summary>
        /// Gets or sets the method to invoke.
        /// </summary>
        public IExpression Method { get; set; }
    }
}
