namespace Pimp.CodeDom
{
    /// <summary>
    /// A native resource entry with raw bytes; Name and Type are typed as object.
    /// </summary>
    public interface IUnmanagedResource
    {
        int CodePage { get; set; }
        int Language { get; set; }
        object Name { get; set; }
        object Type { get; set; }
        byte[] Value { get; set; }
    }
}
