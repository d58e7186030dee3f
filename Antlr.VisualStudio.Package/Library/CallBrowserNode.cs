/*
 * Stands in for another library node in the call browser: it copies that node's look and full name
 * and takes its call support from it. When the shell expands it, the parent's GetList2 calls
 * CreateFilterNode, which returns a flat list of the wrapped node's calls. The listed nodes are
 * passed on as they are, not wrapped again.
 */
using System.Linq;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// A node in the call browser: it shows the node it stands for and expands into that node's
    /// callers or callees, as the search options of the request ask.
    /// </summary>
    public class CallBrowserNode : AntlrLibraryNode
    {
        /// <summary>
        /// Copies text, glyphs and location at construction, so later changes to the wrapped node
        /// do not show here; a null node keeps the base defaults of empty text and empty location.
        /// </summary>
        public CallBrowserNode(AntlrLanguageService languageService, AntlrLibraryNode node)
            : base(languageService)
        {
            Node = node;
            if (node != null)
            {
                DisplayText = node.DisplayText;
                Glyph = node.Glyph;
                ExpandedGlyph = node.ExpandedGlyph;
                Location = node.Location;
            }
        }

        public AntlrLibraryNode Node { get; private set; }

        public override string FullName
        {
            get { return Node == null ? base.FullName : Node.FullName; }
        }

        /// <summary>
        /// Always Members, so a parent holding this node reports Members among its child list
        /// types.
        /// </summary>
        public override LibraryListType? ListType
        {
            get { return LibraryListType.Members; }
        }

        /// <summary>
        /// Never null, so GetExpandable3 uses this directly instead of testing the child list
        /// types.
        /// </summary>
        public override bool? Expandable
        {
            get { return Node != null && (Node.SupportsCallsTo || Node.SupportsCallsFrom); }
        }

        public override bool SupportsCallsTo
        {
            get { return Node != null && Node.SupportsCallsTo; }
        }

        public override bool SupportsCallsFrom
        {
            get { return Node != null && Node.SupportsCallsFrom; }
        }

        /// <summary>
        /// A null node still yields an empty list rather than null, so GetList2 answers S_OK with
        /// zero items.
        /// </summary>
        public override AntlrLibraryNode CreateFilterNode(LibraryListType filter, LibraryListFlags flags, VSOBSEARCHCRITERIA2? searchCriteria)
        {
            if (Node == null)
                return new EnumeratedReferencesNode(Language, Enumerable.Empty<AntlrLibraryNode>());
            // Only the VSOBSO_CALLSFROM option selects CallsFrom; with no criteria or without that
            // bit, CallsTo is listed.
            bool callsFrom = searchCriteria.HasValue && (searchCriteria.Value.grfOptions & (uint)_VSOBSEARCHOPTIONS2.VSOBSO_CALLSFROM) != 0;
            return new EnumeratedReferencesNode(Language, callsFrom ? Node.CallsFrom : Node.CallsTo);
        }
    }
}
