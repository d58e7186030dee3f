/*
 * Node pairing a field reference with a type reference.
 */
namespace Pimp.CodeDom
{
    public interface IFieldOfExpression : IExpression
    {
        IFieldReference Field { get; set; }
        ITypeReference Type { get; set; }
    }
}
