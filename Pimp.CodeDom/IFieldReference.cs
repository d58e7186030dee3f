/*
 * Field reference: field type, a generic field link, and Resolve returning the declaration.
 */
namespace Pimp.CodeDom
{
    public interface IFieldReference : IMemberReference, System.IComparable<IMemberReference>
    {
        IType FieldType { get; set; }
        IFieldReference GenericField { get; set; }

        IFieldDeclaration Resolve();
    }
}
