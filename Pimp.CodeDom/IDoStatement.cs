/*
 * Do-loop node holding a block body and a loop condition expression.
 */
namespace Pimp.CodeDom
{
    public interface IDoStatement : IStatement
    {
        IBlockStatement Body { get; set; }
        IExpression Condition { get; set; }
    }
}
