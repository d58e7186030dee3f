/*
 * One unmanaged resource entry. Name and Type are untyped objects, and Value holds the raw bytes.
 */
namespace Pimp.CodeDom
{
    public class UnmanagedResource : IUnmanagedResource
    {
        public int CodePage { get; set; }

        public int Language { get; set; }

        public object Name { get; set; }

        public object Type { get; set; }

        public byte[] Value { get; set; }
    }
}
