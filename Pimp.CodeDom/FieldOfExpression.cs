/*
 * Expression node that pairs a field reference with a type reference.
 */
using System;

namespace Pimp.CodeDom
{
    public sealed class FieldOfExpression : Expression, IFieldOfExpression
    {
        public IFieldReference Field
        {
            get;
            set;
        }

        public ITypeReference Type
        {
            get;
            set;
        }
    }
}
