/*
 * Element that owns generic arguments, held as a get-only collection of IType values.
 */
using System;
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public interface IGenericArgumentProvider : System.IComparable<IGenericArgumentProvider>
    {
        System.Collections.Generic.ICollection<IType> GenericArguments { get; }
    }
}
