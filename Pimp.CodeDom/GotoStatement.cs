/*
 * Statement node that refers to its jump target by a name string.
 */
namespace Pimp.CodeDom
{
    public sealed class GotoStatement : Statement, IGotoStatement
    {
        public string Name
        {
            get;
            set;
        }
    }
}
