using System.Collections.Generic;
using System.Linq;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// A type of the library; its children are its nested types, then its members.
    /// </summary>
    public class LibraryTypeNode : AntlrLibraryNode
    {
        public LibraryTypeNode(AntlrLanguageService languageService, string name)
            : base(languageService)
        {
            DisplayText = name;
            Glyph = IconImageIndex.Class;
            ExpandedGlyph = IconImageIndex.Class;
        }

        public override LibraryListType? ListType
        {
            get { return LibraryListType.Classes; }
        }

        public override IEnumerable<AntlrLibraryNode> Children
        {
            get { return NestedTypes.Concat(Members); }
        }
    }
}
