/*
 * Names the physical-container category values, cast from _LIBCAT_PHYSICALCONTAINERTYPE.
 * LibraryProjectNode reports Project for the PhysicalContainerType category.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of _LIBCAT_PHYSICALCONTAINERTYPE.
    /// </summary>
    [Flags]
    public enum LibraryPhysicalContainerType
    {
        Global = (int)_LIBCAT_PHYSICALCONTAINERTYPE.LCPT_GLOBAL,
        ProjectReference = (int)_LIBCAT_PHYSICALCONTAINERTYPE.LCPT_PROJECTREFERENCE,
        Project = (int)_LIBCAT_PHYSICALCONTAINERTYPE.LCPT_PROJECT
    }
}
