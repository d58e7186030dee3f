namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// A reference at a span, shown as the text of its line, or as its location when no line text
    /// is known.
    /// </summary>
    public class AntlrReference : IReference
    {
        public AntlrReference(CodeSpan location, bool valid)
            : this(location, null, valid)
        {
        }

        public AntlrReference(CodeSpan location, string lineText, bool valid)
        {
            Location = location;
            LineText = lineText;
            IsValid = valid;
            Glyph = IconImageIndex.Reference;
        }

        public CodeSpan Location { get; private set; }

        public string LineText { get; private set; }

        public bool IsValid { get; private set; }

        public IconImageIndex Glyph { get; set; }

        public string DisplayText
        {
            get
            {
                if (LineText != null)
                    return LineText.Trim();
                if (Location == null || Location.IsEmpty)
                    return string.Empty;
                return string.Format("{0}({1},{2})", Location.FileName, Location.Span.iStartLine + 1, Location.Span.iStartIndex + 1);
            }
        }

    }
}
