/*
 * Statement node for filling memory, with the offset, the value and the length each given as
 * expressions.
 */
namespace Pimp.CodeDom
{
    public sealed class MemoryInitializeStatement : Statement, IMemoryInitializeStatement
    {
        public IExpression Length
        {
            get;
            set;
        }

        public IExpression Offset
        {
            get;
            set;
        }

        public IExpression Value
        {
            get;
            set;
        }
    }
}
