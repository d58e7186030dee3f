/*
 * Names the hierarchy-type category values, each cast from _LIBCAT_HIERARCHYTYPE. A node answering
 * LibraryCategory.HierarchyType can return one of them cast to int.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of _LIBCAT_HIERARCHYTYPE.
    /// </summary>
    [Flags]
    public enum LibraryHierarchyType
    {
        /// <summary>
        /// Unknown is the interop's own unknown value, not a zero added here.
        /// </summary>
        Unknown = (int)_LIBCAT_HIERARCHYTYPE.LCHT_UNKNOWN,
        Folder = (int)_LIBCAT_HIERARCHYTYPE.LCHT_FOLDER,
        BasesAndInterfaces = (int)_LIBCAT_HIERARCHYTYPE.LCHT_BASESANDINTERFACES,
        ProjectReferences = (int)_LIBCAT_HIERARCHYTYPE.LCHT_PROJECTREFERENCES,
        DerivedTypes = (int)_LIBCAT_HIERARCHYTYPE.LCHT_DERIVEDTYPES,
        Info = (int)_LIBCAT_HIERARCHYTYPE.LCHT_INFO
    }
}
