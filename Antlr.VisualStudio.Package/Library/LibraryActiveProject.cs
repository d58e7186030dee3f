/*
 * Flag values for the active-project library category, mapped one to one from the shell's
 * constants so they can be combined.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of _LIBCAT_ACTIVEPROJECT.
    /// </summary>
    [Flags]
    public enum LibraryActiveProject
    {
        ShowAlways = (int)_LIBCAT_ACTIVEPROJECT.LCAP_SHOWALWAYS,
        MustBeActive = (int)_LIBCAT_ACTIVEPROJECT.LCAP_MUSTBEACTIVE
    }
}
