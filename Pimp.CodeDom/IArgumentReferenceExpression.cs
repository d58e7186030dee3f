/*
 * Expression node that refers to a method parameter through a settable reference.
 */
namespace Pimp.CodeDom
{
    public interface IArgumentReferenceExpression : IExpression
    {
        IParameterReference Parameter { get; set; }
    }
}
