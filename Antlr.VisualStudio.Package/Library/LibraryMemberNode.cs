/*
 * A leaf node for one member of a type; it shows the member's name with the method icon whether
 * collapsed or expanded.
 */
namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// A member of a type of the library.
    /// </summary>
    public class LibraryMemberNode : AntlrLibraryNode
    {
        public LibraryMemberNode(AntlrLanguageService languageService, string name)
            : base(languageService)
        {
            DisplayText = name;
            Glyph = IconImageIndex.Method;
            ExpandedGlyph = IconImageIndex.Method;
        }

        /// <summary>
        /// This is the same list kind that reference and simple leaves report.
        /// </summary>
        public override LibraryListType? ListType
        {
            get { return LibraryListType.Members; }
        }

        /// <summary>
        /// Always false, so the node is presented as a leaf with no expander.
        /// </summary>
        public override bool? Expandable
        {
            get { return false; }
        }
    }
}
