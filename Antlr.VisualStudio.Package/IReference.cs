namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// A place where a symbol is used.
    /// </summary>
    public interface IReference
    {
        CodeSpan Location { get; }
        string DisplayText { get; }
        IconImageIndex Glyph { get; }
        bool IsValid { get; }
    }
}
