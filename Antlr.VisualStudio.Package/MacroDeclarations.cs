/*
 * Offers a fixed list of macro names as completion declarations. MacroDeclarations stores the
 * names as an array. Each enumeration of Macros yields a new MacroDeclaration per name. Each
 * declaration uses the name as both inserted and displayed text and shows the Macro glyph.
 * Location, tip, description and colors are left unset.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.OLE.Interop;

namespace Antlr.VisualStudio.Package
{
    public class MacroDeclaration : IDeclaration
    {
        public MacroDeclaration(string macro)
        {
            Macro = macro;
        }

        string Macro { get; set; }

        public CodeElementLocation Location { get { return null; } }
        public IconImageIndex Glyph { get { return IconImageIndex.Macro; } }
        public string DropDownText { get { return null; } }
        public string InsertText { get { return Macro; } }
        public string DisplayText { get { return Macro; } }
        public string DataTipText { get { return null; } }
        public string Description { get { return null; } }
        public Color ForegroundColor { get { return Color.Empty; } }
        public Color BackgroundColor { get { return Color.Empty; } }

        public override string ToString()
        {
            return "Macro '" + DisplayText + "'";
        }
    }

    public class MacroDeclarations : IDeclarationProvider
    {
        readonly string[] _macros;

        /// <summary>
        /// Shared instance with no macros, handed out by Empty.
        /// </summary>
        static readonly MacroDeclarations _empty =
            new MacroDeclarations(new string[0]);

        public MacroDeclarations(IEnumerable<string> macros)
        {
            // The input is copied here, so changes made afterwards to the caller's sequence do not
            // show up.
            _macros = macros.ToArray();
        }

        public static MacroDeclarations Empty { get { return _empty; } }

        public IEnumerable<IDeclaration> Macros
        {
            get
            {
                foreach (string o in _macros)
                    yield return new MacroDeclaration(o);
            }
        }

        /// <summary>
        /// The operator argument plays no part: every call yields all macros.
        /// </summary>
        IEnumerable<IDeclaration> IDeclarationProvider.GetDeclarations(string op)
        {
            return Macros;
        }
    }
}
