/*
 * Models creating an object from its type, a constructor reference, argument expressions in call
 * order and an initializer block. Arguments starts empty; the other members stay null until set.
 */
using System;
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public sealed class ObjectCreateExpression : Expression, IObjectCreateExpression
    {
        private List<IExpression> _arguments;

        public ObjectCreateExpression()
        {
            _arguments = new List<IExpression>();
        }

        public ICollection<IExpression> Arguments
        {
            get { return _arguments; }
        }

        public IMethodReference Constructor { get; set; }

        public IBlockExpression Initializer { get; set; }

        public IType Type { get; set; }
    }
}
