/*
 * Method declaration for a constructor, adding the invocation used as its initializer.
 */
namespace Pimp.CodeDom
{
    public class ConstructorDeclaration : MethodDeclaration, IConstructorDeclaration
    {
        public IMethodInvokeExpression Initializer
        {
            get;
            set;
        }
    }
}
