/*
 * Names the two visibility category values, Visible and Hidden, cast from _LIBCAT_VISIBILITY for
 * answering LibraryCategory.Visibility.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of _LIBCAT_VISIBILITY.
    /// </summary>
    [Flags]
    public enum LibraryVisibility
    {
        Visible = (int)_LIBCAT_VISIBILITY.LCV_VISIBLE,
        Hidden = (int)_LIBCAT_VISIBILITY.LCV_HIDDEN
    }
}
