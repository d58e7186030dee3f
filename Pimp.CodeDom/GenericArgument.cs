/*
 * Generic argument known by the provider that owns it and by its integer position.
 */
namespace Pimp.CodeDom
{
    public partial class GenericArgument : IGenericArgument
    {
        public IGenericArgumentProvider Owner
        {
            get;
            set;
        }

        public int Position
        {
            get;
            set;
        }
    }
}
