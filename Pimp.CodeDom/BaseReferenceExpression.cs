/*
 * Expression node with no members that marks a reference to the base.
 */
namespace Pimp.CodeDom
{
    public sealed class BaseReferenceExpression : Expression, IBaseReferenceExpression
    {
    }
}
