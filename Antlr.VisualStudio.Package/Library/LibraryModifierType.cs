/*
 * Names the modifier category flags, each cast from _LIBCAT_MODIFIERTYPE. Values combine with
 * bitwise or, and a node answering LibraryCategory.Modifier can return such a combination cast to
 * int.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of _LIBCAT_MODIFIERTYPE.
    /// </summary>
    [Flags]
    public enum LibraryModifierType
    {
        Virtual = (int)_LIBCAT_MODIFIERTYPE.LCMDT_VIRTUAL,
        PureVirtual = (int)_LIBCAT_MODIFIERTYPE.LCMDT_PUREVIRTUAL,
        NonVirtual = (int)_LIBCAT_MODIFIERTYPE.LCMDT_NONVIRTUAL,
        Final = (int)_LIBCAT_MODIFIERTYPE.LCMDT_FINAL,
        Static = (int)_LIBCAT_MODIFIERTYPE.LCMDT_STATIC
    }
}
