/*
 * Chooses which parts of a property's information to fill; Standard (0x1E) is Name, Type, Value
 * and Attributes without FullName or Prop, and All (-1) sets every bit.
 */
using System;

namespace DebugBase
{
    [Flags]
    public enum DebugPropertyInfoFlags
    {
        None = 0x00000000,
        All = -1,
        Standard = 0x0000001E,

        FullName = 0x00000001,
        Type = 0x00000004,
        Name = 0x00000002,
        Value = 0x00000008,
        Attributes = 0x00000010,
        Prop = 0x00000020,
        ValueAutoExpand = 0x00010000,
        ValueRaw = 0x00040000,
        NoFuncEval = 0x00020000,
        ValueNoToString = 0x00080000,
        NoNonPublicMembers = 0x00100000
    }
}
