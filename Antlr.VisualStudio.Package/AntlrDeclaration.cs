/*
 * Holds one completion or navigation entry as plain settable properties. Both colors start empty,
 * so AntlrCompletionSet keeps an item's default colors until a color is set.
 */
using System.Drawing;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// A declaration whose parts are set one by one.
    /// </summary>
    public class AntlrDeclaration : IDeclaration
    {
        public AntlrDeclaration()
        {
            ForegroundColor = Color.Empty;
            BackgroundColor = Color.Empty;
        }

        public CodeElementLocation Location { get; set; }
        public IconImageIndex Glyph { get; set; }
        public string DropDownText { get; set; }
        public string InsertText { get; set; }
        public string DisplayText { get; set; }
        public string DataTipText { get; set; }
        public string Description { get; set; }
        public Color ForegroundColor { get; set; }
        public Color BackgroundColor { get; set; }
    }
}
