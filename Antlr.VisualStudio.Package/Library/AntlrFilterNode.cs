/*
 * Presents a filtered view of another library node's children, keeping those whose ListType holds
 * every bit of Filter and, when the list flags ask for it, whose search text matches
 * SearchCriteria. Display state is copied once from the source in the constructor. Children,
 * update count, category fields and property browsing are read from SourceNode on each access.
 * When the flags ask for a flat list instead of true nesting, the query runs over
 * SourceNode.Decendants, and GetChildText qualifies each name with the child's prefixes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    public class AntlrFilterNode : AntlrLibraryNode
    {
        #region Constants
        /// <summary>
        /// Aliases of the VSOBSEARCHTYPE members matched in MeetsSearchCriteria.
        /// </summary>
        private const VSOBSEARCHTYPE ExactSearch = VSOBSEARCHTYPE.SO_ENTIREWORD;
        private const VSOBSEARCHTYPE SubstringSearch = VSOBSEARCHTYPE.SO_SUBSTRING;
        private const VSOBSEARCHTYPE PrefixSearch = VSOBSEARCHTYPE.SO_PRESTRING;
        #endregion

        #region Constructors
        public AntlrFilterNode(AntlrLibraryNode node, LibraryListType filter)
            : base(node.Language)
        {
            SourceNode = node;
            Filter = filter;

            Capabilities = node.Capabilities;
            Flags = node.Flags;
            Glyph = SourceNode.Glyph;
            ExpandedGlyph = SourceNode.ExpandedGlyph;
            DisplayText = SourceNode.DisplayText;
            Location = SourceNode.Location;
        }

        /// <summary>
        /// The two-argument constructor leaves ListFlags at 0, which Children and GetChildText
        /// treat the same as TrueNesting.
        /// </summary>
        public AntlrFilterNode(AntlrLibraryNode node, LibraryListType filter, LibraryListFlags flags)
            : this(node, filter)
        {
            ListFlags = flags;
        }

        /// <summary>
        /// A null searchCriteria is allowed. It only matters when ListFlags includes
        /// UseSearchFilter, and then MeetsSearchCriteria rejects every child.
        /// </summary>
        public AntlrFilterNode(AntlrLibraryNode node, LibraryListType filter, LibraryListFlags flags, VSOBSEARCHCRITERIA2? searchCriteria)
            : this(node, filter, flags)
        {
            SearchCriteria = searchCriteria;
        }
        #endregion

        #region Properties
        public AntlrLibraryNode SourceNode { get; private set; }

        public LibraryListType Filter { get; private set; }

        public LibraryListFlags ListFlags { get; private set; }

        public VSOBSEARCHCRITERIA2? SearchCriteria { get; private set; }

        public override bool SupportsPropertyBrowsing
        {
            get { return SourceNode.SupportsPropertyBrowsing; }
        }

        public override object PropertyBrowseObject
        {
            get { return SourceNode.PropertyBrowseObject; }
        }
        #endregion

        #region AntlrLibraryNode Members

        /// <summary>
        /// Returns null, not an empty sequence, when the source has no children. The query is
        /// deferred, so the source's children are read again on each enumeration.
        /// </summary>
        public override IEnumerable<AntlrLibraryNode> Children
        {
            get
            {
                if (SourceNode.Children == null)
                    return null;

                // A child is kept only when its ListType contains all bits of Filter. For example,
                // Filter = Classes|Members drops a child that has only Members, and Filter = 0
                // keeps every child.
                bool use_search_filter = (ListFlags & LibraryListFlags.UseSearchFilter) == LibraryListFlags.UseSearchFilter;

                // apply the ListFlags.TrueNesting to the hand it off to the predicate that actually filters for list type
                return (from child in (ListFlags == 0 || (ListFlags & LibraryListFlags.TrueNesting) != 0) ? SourceNode.Children : SourceNode.Decendants
                        where (child.ListType & Filter) == Filter
                        where !use_search_filter || MeetsSearchCriteria(child)
                        select child);
            }
        }

        public override uint UpdateCount
        {
            get { return SourceNode.UpdateCount; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Called from Children only when UseSearchFilter is set. In that case a missing
        /// SearchCriteria makes the first return false, so the filtered list comes out empty.
        /// </summary>
        private bool MeetsSearchCriteria(AntlrLibraryNode node)
        {
            if (!SearchCriteria.HasValue)
                return (ListFlags & LibraryListFlags.UseSearchFilter) == 0;

            // Case is matched only when the CASESENSITIVE bit is set; otherwise comparisons ignore
            // case, for example "Expr" matches "expr".
            StringComparison comparisonType = (SearchCriteria.Value.grfOptions & (uint)_VSOBSEARCHOPTIONS.VSOBSO_CASESENSITIVE) == (uint)_VSOBSEARCHOPTIONS.VSOBSO_CASESENSITIVE
                                            ? StringComparison.Ordinal
                                            : StringComparison.OrdinalIgnoreCase;
            string text = node.GetText(TreeTextOptions.SearchText);

            // Example with szName "exp" and text "expr": a substring or prefix search matches, and
            // an entire-word search does not. Any other search type throws while Children is being
            // enumerated.
            switch (SearchCriteria.Value.eSrchType)
            {
                case SubstringSearch: return text.IndexOf(SearchCriteria.Value.szName, comparisonType) >= 0;
                case PrefixSearch: return text.StartsWith(SearchCriteria.Value.szName, comparisonType);
                case ExactSearch: return text.Equals(SearchCriteria.Value.szName, comparisonType);
                default: throw new InvalidOperationException();
            }
        }

        public override int? GetCategoryField(LibraryCategory category)
        {
            return SourceNode.GetCategoryField(category);
        }

        /// <summary>
        /// Only for flat lists and default text. Example: Prefix2 "G", Prefix "r" and name "x" with
        /// separator "." give "G.r.x". An empty prefix is skipped along with its separator, so no
        /// leading "." appears.
        /// </summary>
        public override string GetChildText(int index, TreeTextOptions type)
        {
            if (ListFlags != 0 && (ListFlags & LibraryListFlags.TrueNesting) == 0 && type == TreeTextOptions.Default)
            {
                AntlrLibraryNode child = GetChild(index);
                string prefix2 = child.GetText(TreeTextOptions.Prefix2);
                string prefix = child.GetText(TreeTextOptions.Prefix);
                string text = string.Empty;

                if (!string.IsNullOrEmpty(prefix2))
                    text += prefix2 + Language.LibraryManager.Library.SeparatorString;

                if (!string.IsNullOrEmpty(prefix))
                    text += prefix + Language.LibraryManager.Library.SeparatorString;

                text += child.GetText(TreeTextOptions.Default);

                return text;
            }
            return base.GetChildText(index, type);
        }

        #endregion
    }
}
