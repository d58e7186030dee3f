namespace Pimp.CodeDom
{
    /// <summary>
    /// Carries no state of its own; only the node kind matters.
    /// </summary>
    public interface IThisReferenceExpression : IExpression
    {
    }
}
