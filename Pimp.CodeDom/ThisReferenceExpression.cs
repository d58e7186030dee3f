/*
 * The this reference. It needs no data, so it has no members.
 */
namespace Pimp.CodeDom
{
    public sealed class ThisReferenceExpression : Expression, IThisReferenceExpression
    {
    }
}
