namespace Pimp.CodeDom
{
    /// <summary>
    /// Marker for all type nodes; the node kind is told by the derived interface.
    /// </summary>
    public interface IType : System.IComparable<IType>
    {
    }
}
