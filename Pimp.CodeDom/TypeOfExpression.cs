/*
 * A typeof expression; it holds only the Type it names.
 */
using System;

namespace Pimp.CodeDom
{
    public sealed class TypeOfExpression : Expression, ITypeOfExpression
    {
        public IType Type { get; set; }
    }
}
