/*
 * Names the shell's class-access category flags. As a [Flags] enum its values combine with bitwise
 * or, and a combination casts back to _LIBCAT_CLASSACCESS unchanged.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of _LIBCAT_CLASSACCESS.
    /// </summary>
    [Flags]
    public enum LibraryClassAccess
    {
        /// <summary>
        /// Default is zero, with no access flag set.
        /// </summary>
        Default = 0,
        Public = (int)_LIBCAT_CLASSACCESS.LCCA_PUBLIC,
        Private = (int)_LIBCAT_CLASSACCESS.LCCA_PRIVATE,
        Protected = (int)_LIBCAT_CLASSACCESS.LCCA_PROTECTED,
        Package = (int)_LIBCAT_CLASSACCESS.LCCA_PACKAGE,
        Friend = (int)_LIBCAT_CLASSACCESS.LCCA_FRIEND,
        Sealed = (int)_LIBCAT_CLASSACCESS.LCCA_SEALED
    }
}
