/*
 * Abstract base for statement nodes such as WhileStatement; it holds no state.
 */
namespace Pimp.CodeDom
{
    public abstract class Statement : IStatement
    {
        protected Statement()
        {
        }
    }
}
