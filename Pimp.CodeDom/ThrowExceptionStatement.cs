/*
 * A throw statement; Expression is the value thrown.
 */
namespace Pimp.CodeDom
{
    public sealed class ThrowExceptionStatement : Statement, IThrowExceptionStatement
    {
        public IExpression Expression { get; set; }
    }
}
