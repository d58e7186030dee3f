namespace Pimp.CodeDom
{
    /// <summary>
    /// Marker; the kind is told by the derived interface.
    /// </summary>
    public interface IQueryOperation
    {
    }
}
