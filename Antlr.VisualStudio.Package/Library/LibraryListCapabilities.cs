/*
 * Names the capability flags a library list reports to the shell, cast from _LIB_LISTCAPABILITIES
 * and combinable with bitwise or. None claims no capability.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of _LIB_LISTCAPABILITIES.
    /// </summary>
    [Flags]
    public enum LibraryListCapabilities
    {
        None = 0,
        /// <summary>
        /// The name differs from the interop constant, which reads "has browse object".
        /// </summary>
        Browsable = (int)_LIB_LISTCAPABILITIES.LLC_HASBROWSEOBJ,
        HasDescriptionPane = (int)_LIB_LISTCAPABILITIES.LLC_HASDESCPANE,
        HasSourceContext = (int)_LIB_LISTCAPABILITIES.LLC_HASSOURCECONTEXT,
        HasCommands = (int)_LIB_LISTCAPABILITIES.LLC_HASCOMMANDS
    }
}
