/*
 * A sizeof expression; it holds only the measured Type.
 */
using System;

namespace Pimp.CodeDom
{
    public sealed class SizeOfExpression : Expression, ISizeOfExpression
    {
        public IType Type { get; set; }
    }
}
