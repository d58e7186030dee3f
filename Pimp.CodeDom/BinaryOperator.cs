/*
 * Operators a binary expression node can carry; Add is 0, the default, and identity and value
 * equality are separate members.
 */
namespace Pimp.CodeDom
{
    public enum BinaryOperator
    {
        Add,
        Subtract,
        Multiply,
        Divide,
        Modulus,
        ShiftLeft,
        ShiftRight,
        LogicalShiftRight,
        IdentityEquality,
        IdentityInequality,
        ValueEquality,
        ValueInequality,
        BitwiseOr,
        BitwiseAnd,
        BitwiseExclusiveOr,
        BooleanOr,
        BooleanAnd,
        LessThan,
        LessThanOrEqual,
        GreaterThan,
        GreaterThanOrEqual,
    }
}
