/*
 * Resource kept in a separate file, described by its location string, an integer offset and a hash
 * byte array.
 */
namespace Pimp.CodeDom
{
    public class FileResource : Resource, IFileResource
    {
        public byte[] HashValue
        {
            get;
            set;
        }

        public string Location
        {
            get;
            set;
        }

        public int Offset
        {
            get;
            set;
        }
    }
}
