/*
 * Expression node that builds a delegate of a given type from a method reference and the target
 * expression it binds to.
 */
namespace Pimp.CodeDom
{
    public sealed class DelegateCreateExpression : Expression, IDelegateCreateExpression
    {
        public ITypeReference DelegateType
        {
            get;
            set;
        }

        public IMethodReference Method
        {
            get;
            set;
        }

        public IExpression Target
        {
            get;
            set;
        }
    }
}
