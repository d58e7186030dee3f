/*
 * Statement node without members that marks a debugger break.
 */
namespace Pimp.CodeDom
{
    public sealed class DebugBreakStatement : Statement, IDebugBreakStatement
    {
    }
}
