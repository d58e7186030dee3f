/*
 * A loop of Condition and Body. The two-argument constructor stores any single statement as a
 * block.
 */
namespace Pimp.CodeDom
{
    public sealed class WhileStatement : Statement, IWhileStatement
    {
        public WhileStatement()
        {
        }

        public WhileStatement(IExpression condition, IStatement body)
        {
            this.Condition = condition;
            this.Body = body as IBlockStatement;

            // A body that isn't a block is wrapped in a new BlockStatement holding just that
            // statement. A null body leaves Body null.
            if (this.Body == null && body != null)
            {
                this.Body = new BlockStatement();
                this.Body.Statements.Add(body);
            }
        }

        public IBlockStatement Body { get; set; }

        public IExpression Condition { get; set; }
    }
}
