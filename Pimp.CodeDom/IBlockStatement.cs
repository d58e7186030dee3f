/*
 * Statement that groups child statements in a get-only, in-place-editable collection.
 */
namespace Pimp.CodeDom
{
    public interface IBlockStatement : IStatement
    {
        System.Collections.Generic.ICollection<IStatement> Statements { get; }
    }
}
