namespace Pimp.CodeDom
{
    /// <summary>
    /// Marker for all statement nodes; the node kind is told by the derived interface.
    /// </summary>
    public interface IStatement
    {
    }
}
