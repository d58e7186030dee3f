namespace Pimp.CodeDom
{
    /// <summary>
    /// A type named by namespace and name. Owner is typed as object, so it may hold whatever
    /// encloses the type.
    /// </summary>
    public interface ITypeReference : IType, System.IComparable<IType>, IGenericArgumentProvider, System.IComparable<IGenericArgumentProvider>
    {
        ITypeReference GenericType { get; set; }
        string Name { get; set; }
        string Namespace { get; set; }
        object Owner { get; set; }
        bool ValueType { get; set; }
        ITypeDeclaration Resolve();
    }
}
