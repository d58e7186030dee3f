/*
 * Wraps a node so that its references become this node's children. The node's display text is
 * copied once, when the wrapper is constructed.
 */
using System.Collections.Generic;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The list of find-all-references results: the references of one node.
    /// </summary>
    public class LibraryReferencesRootNode : AntlrLibraryNode
    {
        private readonly AntlrLibraryNode _node;

        public LibraryReferencesRootNode(AntlrLanguageService languageService, AntlrLibraryNode node)
            : base(languageService)
        {
            _node = node;
            DisplayText = node.DisplayText;
        }

        /// <summary>
        /// Read from the node on every access, so the list follows the node's current references.
        /// </summary>
        public override IEnumerable<AntlrLibraryNode> Children
        {
            get { return _node.References; }
        }

        /// <summary>
        /// Passes the node's count through, so the references list changes count whenever the node
        /// does.
        /// </summary>
        public override uint UpdateCount
        {
            get { return _node.UpdateCount; }
        }
    }
}
