/*
 * Generic argument identified by owner and integer position, with Resolve returning an IType.
 */
namespace Pimp.CodeDom
{
    public interface IGenericArgument
    {
        IGenericArgumentProvider Owner { get; set; }
        int Position { get; set; }
        IType Resolve();
    }
}
