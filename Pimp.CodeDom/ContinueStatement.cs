/*
 * Statement node without members that stands for a continue.
 */
namespace Pimp.CodeDom
{
    public sealed class ContinueStatement : Statement, IContinueStatement
    {
    }
}
