/*
 * Base member reference holding a name and its declaring type.
 */
namespace Pimp.CodeDom
{
    public partial class MemberReference : IMemberReference
    {
        public IType DeclaringType
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }
    }
}
