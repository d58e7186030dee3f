namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// A leaf that only shows a text, with an object of the caller's attached.
    /// </summary>
    public class SimpleReferenceNode : AntlrLibraryNode
    {
        public SimpleReferenceNode(AntlrLanguageService languageService, string text, object tag)
            : base(languageService)
        {
            DisplayText = text ?? string.Empty;
            Tag = tag;
        }

        public object Tag { get; private set; }

        public override LibraryListType? ListType
        {
            get { return LibraryListType.Members; }
        }

        public override bool? Expandable
        {
            get { return false; }
        }
    }
}
