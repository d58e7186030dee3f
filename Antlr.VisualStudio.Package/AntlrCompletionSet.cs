/*
 * Colors completion items from their declarations. If the set's declarations are AntlrDeclarations
 * and the item's declaration has a foreground or background color, that color replaces the base
 * choice as a Win32 color value. In every other case the base colors stand.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Package;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// A completion set that shows each declaration in its own colors, where it has any.
    /// </summary>
    public class AntlrCompletionSet : CompletionSet
    {
        public AntlrCompletionSet(ImageList imageList, Source source)
            : base(imageList, source)
        {
        }

        public override int GetCompletionItemColor(int iIndex, out uint dwFGColor, out uint dwBGColor)
        {
            AntlrDeclarations declarations = Declarations as AntlrDeclarations;
            IDeclaration declaration = declarations == null ? null : declarations.GetDeclaration(iIndex);
            // An index with no declaration, or a declaration with neither color set, keeps the
            // base answer unchanged.
            if (declaration == null || (declaration.ForegroundColor.IsEmpty && declaration.BackgroundColor.IsEmpty))
                return base.GetCompletionItemColor(iIndex, out dwFGColor, out dwBGColor);

            int result = base.GetCompletionItemColor(iIndex, out dwFGColor, out dwBGColor);
            if (!declaration.ForegroundColor.IsEmpty)
                dwFGColor = (uint)ColorTranslator.ToWin32(declaration.ForegroundColor);
            if (!declaration.BackgroundColor.IsEmpty)
                dwBGColor = (uint)ColorTranslator.ToWin32(declaration.BackgroundColor);
            return VSConstants.S_OK;
        }
    }
}
