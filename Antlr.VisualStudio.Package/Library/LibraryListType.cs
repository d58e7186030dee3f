/*
 * Names the kinds of library list as combinable flags cast from _LIB_LISTTYPE. Nodes report one of
 * these as their ListType: member, reference and simple leaves report Members, type nodes Classes,
 * and project nodes PhysicalContainers. LibraryNavInfo and SimpleNavInfoNode pass a member back to
 * the shell through a uint cast.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of _LIB_LISTTYPE: the kinds of list a node can be asked for.
    /// </summary>
    [Flags]
    public enum LibraryListType
    {
        /// <summary>
        /// None is the empty set of kinds.
        /// </summary>
        None = 0,
        Hierarchy = (int)_LIB_LISTTYPE.LLT_HIERARCHY,
        Namespaces = (int)_LIB_LISTTYPE.LLT_NAMESPACES,
        Classes = (int)_LIB_LISTTYPE.LLT_CLASSES,
        Members = (int)_LIB_LISTTYPE.LLT_MEMBERS,
        PhysicalContainers = (int)_LIB_LISTTYPE.LLT_PHYSICALCONTAINERS,
        Containment = (int)_LIB_LISTTYPE.LLT_CONTAINMENT,
        ContainedBy = (int)_LIB_LISTTYPE.LLT_CONTAINEDBY,
        UsesClasses = (int)_LIB_LISTTYPE.LLT_USESCLASSES,
        UsedByClasses = (int)_LIB_LISTTYPE.LLT_USEDBYCLASSES,
        NestedClasses = (int)_LIB_LISTTYPE.LLT_NESTEDCLASSES,
        InheritedInterfaces = (int)_LIB_LISTTYPE.LLT_INHERITEDINTERFACES,
        InterfaceUsedByClasses = (int)_LIB_LISTTYPE.LLT_INTERFACEUSEDBYCLASSES,
        Definitions = (int)_LIB_LISTTYPE.LLT_DEFINITIONS,
        References = (int)_LIB_LISTTYPE.LLT_REFERENCES
    }
}
