/*
 * Field access node: a field reference read through a target expression.
 */
namespace Pimp.CodeDom
{
    public interface IFieldReferenceExpression : IExpression
    {
        IFieldReference Field { get; set; }
        IExpression Target { get; set; }
    }
}
