using System.Drawing;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// One entry of a completion list, quick info or navigation bar.
    /// </summary>
    public interface IDeclaration
    {
        CodeElementLocation Location { get; }
        IconImageIndex Glyph { get; }
        string DropDownText { get; }
        string InsertText { get; }
        string DisplayText { get; }
        string DataTipText { get; }
        string Description { get; }
        Color ForegroundColor { get; }
        Color BackgroundColor { get; }
    }
}
