/*
 * Names the shell's class-type category values, each cast from the matching _LIBCAT_CLASSTYPE
 * constant. A node answering LibraryCategory.ClassType can therefore report its kind by casting a
 * member to int.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of _LIBCAT_CLASSTYPE.
    /// </summary>
    [Flags]
    public enum LibraryClassType
    {
        /// <summary>
        /// Unlike LibraryClassAccess, this enum declares no explicit zero member, so only the
        /// interop values listed here have names.
        /// </summary>
        Namespace = (int)_LIBCAT_CLASSTYPE.LCCT_NSPC,
        Class = (int)_LIBCAT_CLASSTYPE.LCCT_CLASS,
        Interface = (int)_LIBCAT_CLASSTYPE.LCCT_INTERFACE,
        Struct = (int)_LIBCAT_CLASSTYPE.LCCT_STRUCT,
        Union = (int)_LIBCAT_CLASSTYPE.LCCT_UNION,
        Enum = (int)_LIBCAT_CLASSTYPE.LCCT_ENUM,
        Typedef = (int)_LIBCAT_CLASSTYPE.LCCT_TYPEDEF,
        Module = (int)_LIBCAT_CLASSTYPE.LCCT_MODULE,
        Intrinsic = (int)_LIBCAT_CLASSTYPE.LCCT_INTRINSIC,
        Delegate = (int)_LIBCAT_CLASSTYPE.LCCT_DELEGATE,
        Exception = (int)_LIBCAT_CLASSTYPE.LCCT_EXCEPTION,
        Map = (int)_LIBCAT_CLASSTYPE.LCCT_MAP,
        Global = (int)_LIBCAT_CLASSTYPE.LCCT_GLOBAL,
        Error = (int)_LIBCAT_CLASSTYPE.LCCT_ERROR
    }
}
