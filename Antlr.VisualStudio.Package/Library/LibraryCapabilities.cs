/*
 * Names the library's capability bits in one flags enum: the shell's own flags in the low bits,
 * and the library's own capabilities above them, so one value can carry both.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of _LIB_FLAGS2, and above them capabilities the library keeps for itself; those
    /// are never sent to Visual Studio (see VisualStudioFlags).
    /// </summary>
    [Flags]
    public enum LibraryCapabilities
    {
        None = 0,
        ProjectReferences = (int)_LIB_FLAGS2.LF_SUPPORTSPROJECTREFERENCES,
        Filtering = (int)_LIB_FLAGS2.LF_SUPPORTSFILTERING,
        FilteringWithExpansion = (int)_LIB_FLAGS2.LF_SUPPORTSFILTERINGWITHEXPANSION,
        CallBrowser = (int)_LIB_FLAGS2.LF_SUPPORTSCALLBROWSER,
        ListReferences = (int)_LIB_FLAGS2.LF_SUPPORTSLISTREFERENCES,
        AlwaysUpdate = (int)_LIB_FLAGS2.LF_SUPPORTSALWAYSUPDATE,
        BaseTypes = (int)_LIB_FLAGS2.LF_SUPPORTSBASETYPES,
        DerivedTypes = (int)_LIB_FLAGS2.LF_SUPPORTSDERIVEDTYPES,
        InheritedMembers = (int)_LIB_FLAGS2.LF_SUPPORTSINHERITEDMEMBERS,
        PrivateMembers = (int)_LIB_FLAGS2.LF_SUPPORTSPRIVATEMEMBERS,
        ClassDesigner = (int)_LIB_FLAGS2.LF_SUPPORTSCLASSDESIGNER,
        ShowFullNamesInFindSymbolResults = (int)_LIB_FLAGS2.LF_SHOWFULLNAMESINFINDSYMBOLRESULTS,

        /// <summary>
        /// ANDing a value with this mask keeps bits 0 to 19 and drops every capability from
        /// 0x100000 up; the library's own values start just above the mask.
        /// </summary>
        VisualStudioFlags = 0xFFFFF,

        /// <summary>
        /// Each of these takes its own single bit, from 0x100000 to 0x1000000, so they combine
        /// freely and never overlap the mask.
        /// </summary>
        QuickInfoAvailable = 0x100000,
        ResolveReferencesService = 0x200000,
        CanGetInheritanceInfo = 0x400000,
        SourceAvailable = 0x800000,
        FindAllReferences = 0x1000000
    }
}
