namespace Pimp.CodeDom
{
    /// <summary>
    /// Name and DeclaringType come from IMemberReference.
    /// </summary>
    public interface IMemberDeclaration : IMemberReference, System.IComparable<IMemberReference>, ICustomAttributeProvider, IDocumentationProvider
    {
    }
}
