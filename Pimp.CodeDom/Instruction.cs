/*
 * One low-level instruction, given as an integer code, an integer offset and an untyped operand
 * value.
 */
namespace Pimp.CodeDom
{
    public class Instruction : IInstruction
    {
        public int Code
        {
            get;
            set;
        }

        public int Offset
        {
            get;
            set;
        }

        public object Value
        {
            get;
            set;
        }
    }
}
