/*
 * Places the variable declaration in Variable where an expression is expected.
 */
namespace Pimp.CodeDom
{
    public sealed class VariableDeclarationExpression : Expression, IVariableDeclarationExpression
    {
        public IVariableDeclaration Variable { get; set; }
    }
}
