/*
 * If-statement node: a condition expression with Then and Else block statements.
 */
namespace Pimp.CodeDom
{
    public interface IConditionStatement : IStatement
    {
        IExpression Condition { get; set; }
        IBlockStatement Then { get; set; }
        IBlockStatement Else { get; set; }
    }
}
