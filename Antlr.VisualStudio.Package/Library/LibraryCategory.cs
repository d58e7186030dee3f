/*
 * Gives the shell's library category kinds names in this code's casing. Each member is cast from
 * the matching interop constant, so a member casts back to the shell's category unchanged. The
 * first nine members come from LIB_CATEGORY and the last four from _LIB_CATEGORY2.
 */
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of LIB_CATEGORY and _LIB_CATEGORY2.
    /// </summary>
    public enum LibraryCategory
    {
        /// <summary>
        /// None is zero and has no interop counterpart.
        /// </summary>
        None = 0,
        MemberType = (int)LIB_CATEGORY.LC_MEMBERTYPE,
        MemberAccess = (int)LIB_CATEGORY.LC_MEMBERACCESS,
        ClassType = (int)LIB_CATEGORY.LC_CLASSTYPE,
        ClassAccess = (int)LIB_CATEGORY.LC_CLASSACCESS,
        ActiveProject = (int)LIB_CATEGORY.LC_ACTIVEPROJECT,
        ListType = (int)LIB_CATEGORY.LC_LISTTYPE,
        Visibility = (int)LIB_CATEGORY.LC_VISIBILITY,
        Modifier = (int)LIB_CATEGORY.LC_MODIFIER,
        NodeType = (int)LIB_CATEGORY.LC_NODETYPE,
        PhysicalContainerType = (int)_LIB_CATEGORY2.LC_PHYSICALCONTAINERTYPE,
        HierarchyType = (int)_LIB_CATEGORY2.LC_HIERARCHYTYPE,
        MemberInheritance = (int)_LIB_CATEGORY2.LC_MEMBERINHERITANCE,
        SearchMatchType = (int)_LIB_CATEGORY2.LC_SEARCHMATCHTYPE
    }
}
