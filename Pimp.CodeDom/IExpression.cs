namespace Pimp.CodeDom
{
    /// <summary>
    /// Marker for all expression nodes; the node kind is told by the derived interface.
    /// </summary>
    public interface IExpression
    {
    }
}
