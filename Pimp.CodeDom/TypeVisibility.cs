namespace Pimp.CodeDom
{
    /// <summary>
    /// In the order of System.Reflection.TypeAttributes' visibility values, 0 to 7.
    /// </summary>
    public enum TypeVisibility
    {
        Private,
        Public,
        NestedPublic,
        NestedPrivate,
        NestedFamily,
        NestedAssembly,
        NestedFamilyAndAssembly,
        NestedFamilyOrAssembly,
    }
}
