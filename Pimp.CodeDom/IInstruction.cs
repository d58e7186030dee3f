/*
 * Instruction with an integer code, an integer offset and an untyped operand value.
 */
namespace Pimp.CodeDom
{
    public interface IInstruction
    {
        int Code { get; set; }
        int Offset { get; set; }
        object Value { get; set; }
    }
}
