/*
 * Names the member-access category flags, each cast from _LIBCAT_MEMBERACCESS. It mirrors
 * LibraryClassAccess member for member, and its values combine with bitwise or.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of _LIBCAT_MEMBERACCESS.
    /// </summary>
    [Flags]
    public enum LibraryMemberAccess
    {
        /// <summary>
        /// Default is zero, with no access flag set.
        /// </summary>
        Default = 0,
        Public = (int)_LIBCAT_MEMBERACCESS.LCMA_PUBLIC,
        Private = (int)_LIBCAT_MEMBERACCESS.LCMA_PRIVATE,
        Protected = (int)_LIBCAT_MEMBERACCESS.LCMA_PROTECTED,
        Package = (int)_LIBCAT_MEMBERACCESS.LCMA_PACKAGE,
        Friend = (int)_LIBCAT_MEMBERACCESS.LCMA_FRIEND,
        Sealed = (int)_LIBCAT_MEMBERACCESS.LCMA_SEALED
    }
}
