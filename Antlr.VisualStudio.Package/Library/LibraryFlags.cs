/*
 * Names the shell's library flags as combinable [Flags] values cast from _LIB_FLAGS, so a combined
 * value casts back to the interop type. None sets no flag.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of _LIB_FLAGS.
    /// </summary>
    [Flags]
    public enum LibraryFlags
    {
        None = 0,
        Project = (int)_LIB_FLAGS.LF_PROJECT,
        Global = (int)_LIB_FLAGS.LF_GLOBAL,
        Expandable = (int)_LIB_FLAGS.LF_EXPANDABLE,
        HideInLibraryPicker = (int)_LIB_FLAGS.LF_HIDEINLIBPICKER
    }
}
