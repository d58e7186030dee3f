/*
 * Statement node without members that stands for a break.
 */
namespace Pimp.CodeDom
{
    public sealed class BreakStatement : Statement, IBreakStatement
    {
    }
}
