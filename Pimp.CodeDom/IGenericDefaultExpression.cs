/*
 * Default-value expression for a generic argument, held as a settable reference.
 */
namespace Pimp.CodeDom
{
    public interface IGenericDefaultExpression : IExpression
    {
        IGenericArgument GenericArgument { get; set; }
    }
}
