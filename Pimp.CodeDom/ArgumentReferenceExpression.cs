/*
 * Expression node that points at a method parameter through a parameter reference.
 */
namespace Pimp.CodeDom
{
    public sealed class ArgumentReferenceExpression : Expression, IArgumentReferenceExpression
    {
        public IParameterReference Parameter
        {
            get;
            set;
        }
    }
}
