/*
 * A stack allocation of Type, with Expression as its single operand.
 */
using System;

namespace Pimp.CodeDom
{
    public sealed class StackAllocateExpression : Expression, IStackAllocateExpression
    {
        public IExpression Expression { get; set; }

        public IType Type { get; set; }
    }
}
