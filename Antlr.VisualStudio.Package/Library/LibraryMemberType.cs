/*
 * Names the member-type category values, each cast from _LIBCAT_MEMBERTYPE. A node answering
 * LibraryCategory.MemberType can report its kind by casting a member to int.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of _LIBCAT_MEMBERTYPE.
    /// </summary>
    [Flags]
    public enum LibraryMemberType
    {
        Method = (int)_LIBCAT_MEMBERTYPE.LCMT_METHOD,
        Function = (int)_LIBCAT_MEMBERTYPE.LCMT_FUNCTION,
        Operator = (int)_LIBCAT_MEMBERTYPE.LCMT_OPERATOR,
        Property = (int)_LIBCAT_MEMBERTYPE.LCMT_PROPERTY,
        Field = (int)_LIBCAT_MEMBERTYPE.LCMT_FIELD,
        Variable = (int)_LIBCAT_MEMBERTYPE.LCMT_VARIABLE,
        Event = (int)_LIBCAT_MEMBERTYPE.LCMT_EVENT,
        Constant = (int)_LIBCAT_MEMBERTYPE.LCMT_CONSTANT,
        /// <summary>
        /// EnumMember renames the interop's LCMT_ENUMITEM; the other members keep their interop
        /// names.
        /// </summary>
        EnumMember = (int)_LIBCAT_MEMBERTYPE.LCMT_ENUMITEM,
        Typedef = (int)_LIBCAT_MEMBERTYPE.LCMT_TYPEDEF,
        Macro = (int)_LIBCAT_MEMBERTYPE.LCMT_MACRO,
        Error = (int)_LIBCAT_MEMBERTYPE.LCMT_ERROR
    }
}
