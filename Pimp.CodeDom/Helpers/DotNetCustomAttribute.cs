using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Pimp.CodeDom.Helpers
{
    /// <summary>
    /// An attribute instance as the model sees it: the constructor of its type. The instance does not
    /// keep the arguments it was made with, so Arguments is empty.
    /// </summary>
    public class DotNetCustomAttribute : ICustomAttribute
    {
        private IExpression[] _arguments;
        private IMethodReference _constructor;

        public DotNetCustomAttribute(object value)
        {
            _arguments = new IExpression[0];
            _constructor = new MethodReference { Name = ".ctor", DeclaringType = DotNetTypeDeclaration.FromType(value.GetType()) };
        }

        public ICollection<IExpression> Arguments
        {
            get { return _arguments; }
        }

        public IMethodReference Constructor
        {
            get { return _constructor; }
            set { throw new NotSupportedException(); }
        }
    }
}
