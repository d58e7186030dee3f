using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Pimp.CodeDom.Helpers
{
    /// <summary>
    /// All members throw, so constructing an instance always fails.
    /// </summary>
    public class DotNetCustomAttribute : ICustomAttribute
    {
        private IExpression[] _arguments;
        private IMethodReference _constructor;

        public DotNetCustomAttribute(object value)
        {
            throw new NotImplementedException();
        }

        public ICollection<IExpression> Arguments
        {
            get { throw new NotImplementedException(); }
        }

        public IMethodReference Constructor
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }
    }
}
