/*
 * Names the member-inheritance category flags, each cast from _LIBCAT_MEMBERINHERITANCE. A node
 * answering LibraryCategory.MemberInheritance can return a combination of them cast to int.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of _LIBCAT_MEMBERINHERITANCE.
    /// </summary>
    [Flags]
    public enum LibraryMemberInheritance
    {
        /// <summary>
        /// No zero member is declared, so an empty combination has no name.
        /// </summary>
        Immediate = (int)_LIBCAT_MEMBERINHERITANCE.LCMI_IMMEDIATE,
        Overridable = (int)_LIBCAT_MEMBERINHERITANCE.LCMI_OVERRIDABLE,
        OverrideRequired = (int)_LIBCAT_MEMBERINHERITANCE.LCMI_OVERRIDEREQUIRED,
        Overridden = (int)_LIBCAT_MEMBERINHERITANCE.LCMI_OVERRIDDEN,
        NotOverridable = (int)_LIBCAT_MEMBERINHERITANCE.LCMI_NOTOVERRIDABLE,
        Inherited = (int)_LIBCAT_MEMBERINHERITANCE.LCMI_INHERITED
    }
}
