/*
 * Field access levels; PrivateScope is 0, so an unset value reads as PrivateScope.
 */
namespace Pimp.CodeDom
{
    public enum FieldVisibility
    {
        PrivateScope,
        Private,
        FamilyAndAssembly,
        Assembly,
        Family,
        FamilyOrAssembly,
        Public,
    }
}
