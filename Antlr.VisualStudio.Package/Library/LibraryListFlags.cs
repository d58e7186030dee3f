/*
 * Names the flags that come with a request for a list, as combinable values cast from
 * _LIB_LISTFLAGS. A received value casts straight to this type, and None means a request with no
 * flag set.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of _LIB_LISTFLAGS.
    /// </summary>
    [Flags]
    public enum LibraryListFlags
    {
        None = 0,
        IgnoreSubset = (int)_LIB_LISTFLAGS.LLF_IGNORESUBSET,
        TrueNesting = (int)_LIB_LISTFLAGS.LLF_TRUENESTING,
        ProjectOnly = (int)_LIB_LISTFLAGS.LLF_PROJECTONLY,
        UseSearchFilter = (int)_LIB_LISTFLAGS.LLF_USESEARCHFILTER,
        DontUpdateList = (int)_LIB_LISTFLAGS.LLF_DONTUPDATELIST
    }
}
