/*
 * Expression node for the default value of a generic argument.
 */
namespace Pimp.CodeDom
{
    public sealed class GenericDefaultExpression : Expression, IGenericDefaultExpression
    {
        public IGenericArgument GenericArgument
        {
            get;
            set;
        }
    }
}
