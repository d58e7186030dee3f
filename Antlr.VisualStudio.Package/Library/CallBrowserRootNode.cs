using System.Collections.Generic;
using System.Linq;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// The list the call browser opens with: the one node it was asked about.
    /// </summary>
    public class CallBrowserRootNode : AntlrLibraryNode
    {
        private readonly AntlrLibraryNode _node;

        public CallBrowserRootNode(AntlrLanguageService languageService, AntlrLibraryNode node)
            : base(languageService)
        {
            _node = node;
        }

        public override IEnumerable<AntlrLibraryNode> Children
        {
            get { return Enumerable.Repeat<AntlrLibraryNode>(new CallBrowserNode(Language, _node), 1); }
        }

        public override uint UpdateCount
        {
            get { return _node.UpdateCount; }
        }
    }
}
