/*
 * Names the search-match category values, cast from _LIBCAT_SEARCHMATCHTYPE: whole word, prefix
 * and substring, each with a case-insensitive twin, plus NoMatch. A node answering
 * LibraryCategory.SearchMatchType can return one of them cast to int.
 */
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The values of _LIBCAT_SEARCHMATCHTYPE.
    /// </summary>
    [Flags]
    public enum LibrarySearchMatchType
    {
        WholeWord = (int)_LIBCAT_SEARCHMATCHTYPE.LSMT_WHOLEWORD,
        WholeWordNoCase = (int)_LIBCAT_SEARCHMATCHTYPE.LSMT_WHOLEWORD_NO_CASE,
        Prestring = (int)_LIBCAT_SEARCHMATCHTYPE.LSMT_PRESTRING,
        PrestringNoCase = (int)_LIBCAT_SEARCHMATCHTYPE.LSMT_PRESTRING_NO_CASE,
        Substring = (int)_LIBCAT_SEARCHMATCHTYPE.LSMT_SUBSTRING,
        SubstringNoCase = (int)_LIBCAT_SEARCHMATCHTYPE.LSMT_SUBSTRING_NO_CASE,
        NoMatch = (int)_LIBCAT_SEARCHMATCHTYPE.LSMT_NO_MATCH
    }
}
