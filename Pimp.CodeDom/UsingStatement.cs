/*
 * A using statement: the Expression it uses and its Body block.
 */
namespace Pimp.CodeDom
{
    public sealed class UsingStatement : Statement, IUsingStatement
    {
        public IBlockStatement Body { get; set; }

        public IExpression Expression { get; set; }
    }
}
