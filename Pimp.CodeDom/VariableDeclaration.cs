/*
 * A declared local variable: its name, numeric identifier, type, and the Pinned and Symbol flags.
 * It overrides Resolve to return itself.
 */
namespace Pimp.CodeDom
{
    public class VariableDeclaration : VariableReference, IVariableDeclaration
    {
        public int Identifier { get; set; }

        public string Name { get; set; }

        public bool Pinned { get; set; }

        public bool Symbol { get; set; }

        public IType VariableType { get; set; }

        public override IVariableDeclaration Resolve()
        {
            return this;
        }
    }
}
