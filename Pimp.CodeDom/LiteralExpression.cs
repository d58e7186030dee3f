/*
 * Expression node that carries a constant as an untyped object. Null is stored as given.
 */
namespace Pimp.CodeDom
{
    public sealed class LiteralExpression : Expression , ILiteralExpression
    {
        public LiteralExpression()
        {
        }

        public LiteralExpression(object value)
        {
            Value = value;
        }

        public object Value
        {
            get;
            set;
        }
    }
}
