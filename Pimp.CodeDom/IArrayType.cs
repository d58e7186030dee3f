/*
 * Array type node with an element type and a dimension list, comparable against other types.
 */
namespace Pimp.CodeDom
{
    public interface IArrayType : IType, System.IComparable<IType>
    {
        System.Collections.Generic.ICollection<IArrayDimension> Dimensions { get; }
        IType ElementType { get; set; }
    }
}
