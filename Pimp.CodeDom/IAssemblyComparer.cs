namespace Pimp.CodeDom
{
    /// <summary>
    /// Marker for the comparer an assembly manager holds; nothing calls a member on it.
    /// </summary>
    public interface IAssemblyComparer
    {
    }
}
