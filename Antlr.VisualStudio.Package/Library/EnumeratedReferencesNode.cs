using System.Collections.Generic;
using System.Linq;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// A node over a given set of nodes, which are both its children and its references.
    /// </summary>
    public class EnumeratedReferencesNode : AntlrLibraryNode
    {
        private readonly AntlrLibraryNode[] _nodes;

        public EnumeratedReferencesNode(AntlrLanguageService languageService, IEnumerable<AntlrLibraryNode> nodes)
            : base(languageService)
        {
            _nodes = (nodes ?? Enumerable.Empty<AntlrLibraryNode>()).ToArray();
        }

        public override IEnumerable<AntlrLibraryNode> Children
        {
            get { return _nodes; }
        }

        public override IEnumerable<AntlrLibraryNode> References
        {
            get { return _nodes; }
        }
    }
}
