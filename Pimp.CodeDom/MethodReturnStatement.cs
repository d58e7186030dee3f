/*
 * A return statement. Expression holds the returned value and stays null when built with the
 * parameterless constructor.
 */
namespace Pimp.CodeDom
{
    public sealed class MethodReturnStatement : Statement, IMethodReturnStatement
    {
        public MethodReturnStatement()
        {
        }

        public MethodReturnStatement(IExpression expression)
        {
            this.Expression = expression;
        }

        public IExpression Expression { get; set; }
    }
}
