/*
 * Statement node for a loop, made of a body block and a condition expression.
 */
namespace Pimp.CodeDom
{
    public sealed class DoStatement : Statement, IDoStatement
    {
        public DoStatement()
        {
        }

        public DoStatement(IStatement body, IExpression condition)
        {
            Condition = condition;
            // A body that is not already a block is wrapped in a new one-statement block, so Body
            // is always a block. A null body leaves Body null. Example: passing one
            // ExpressionStatement gives a block that holds just that statement.
            Body = body as IBlockStatement;

            if (Body == null && body != null)
            {
                Body = new BlockStatement();
                Body.Statements.Add(body);
            }
        }

        public IExpression Condition
        {
            get;
            set;
        }

        public IBlockStatement Body
        {
            get;
            set;
        }
    }
}
