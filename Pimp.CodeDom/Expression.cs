/*
 * Abstract base shared by the expression nodes. Its protected constructor allows only derived
 * types to be created.
 */
namespace Pimp.CodeDom
{
    public abstract class Expression : IExpression
    {
        protected Expression()
        {
        }
    }
}
