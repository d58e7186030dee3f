using System.Linq;

namespace Pimp.CodeDom
{
    public partial class GenericArgument
    {
        /// <summary>
        /// The owner's generic argument at Position.
        /// </summary>
        public IType Resolve()
        {
            return Owner.GenericArguments.ElementAt(Position);
        }
    }
}
