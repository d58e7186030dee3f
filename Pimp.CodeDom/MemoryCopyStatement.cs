/*
 * Statement node for copying memory, with its destination, source and length each given as
 * expressions.
 */
namespace Pimp.CodeDom
{
    public sealed class MemoryCopyStatement : Statement, IMemoryCopyStatement
    {
        public IExpression Destination
        {
            get;
            set;
        }

        public IExpression Length
        {
            get;
            set;
        }

        public IExpression Source
        {
            get;
            set;
        }
    }
}
