/*
 * For loop with statement-level initializer and increment, an expression condition, and a block
 * body.
 */
namespace Pimp.CodeDom
{
    public interface IForStatement : IStatement
    {
        IStatement Initializer { get; set; }
        IExpression Condition { get; set; }
        IStatement Increment { get; set; }
        IBlockStatement Body { get; set; }
    }
}
