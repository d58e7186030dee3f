/*
 * Uses a variable reference as an expression. Variable stays null when the parameterless
 * constructor is used.
 */
namespace Pimp.CodeDom
{
    public sealed class VariableReferenceExpression : Expression, IVariableReferenceExpression
    {
        public VariableReferenceExpression()
        {
        }

        public VariableReferenceExpression(IVariableReference variable)
        {
            this.Variable = variable;
        }

        public IVariableReference Variable { get; set; }
    }
}
