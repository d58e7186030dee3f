/*
 * Field declaration combining its reference with an initializer expression, a FieldVisibility, and
 * boolean flags for literal, read-only, static, special-name and runtime-special-name state.
 */
namespace Pimp.CodeDom
{
    public interface IFieldDeclaration : IFieldReference, IMemberReference, System.IComparable<IMemberReference>, IMemberDeclaration, ICustomAttributeProvider, IDocumentationProvider
    {
        IExpression Initializer { get; set; }
        bool Literal { get; set; }
        bool ReadOnly { get; set; }
        bool RuntimeSpecialName { get; set; }
        bool SpecialName { get; set; }
        bool Static { get; set; }
        FieldVisibility Visibility { get; set; }
    }
}
