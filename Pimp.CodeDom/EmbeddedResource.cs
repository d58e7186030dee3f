/*
 * Resource whose contents are carried in the model as a byte array.
 */
namespace Pimp.CodeDom
{
    public class EmbeddedResource : Resource, IEmbeddedResource
    {
        public byte[] Value
        {
            get;
            set;
        }
    }
}
