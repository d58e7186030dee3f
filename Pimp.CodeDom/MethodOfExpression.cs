using System;

namespace Pimp.CodeDom
{
    /// <summary>
    /// Pairs a method reference with a type reference; either may be left null.
    /// </summary>
    public sealed class MethodOfExpression : Expression, IMethodOfExpression
    {
        /// <summary>
        /// Gets or sets the method.
        /// </summary>
        public IMethodReference Method { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public ITypeReference Type { get; set; }
    }
}
