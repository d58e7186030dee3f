/*
 * Reference to a field that adds its field type and a generic field reference to the member data.
 */
namespace Pimp.CodeDom
{
    public partial class FieldReference : MemberReference, IFieldReference
    {
        public IType FieldType
        {
            get;
            set;
        }

        public IFieldReference GenericField
        {
            get;
            set;
        }
    }
}
