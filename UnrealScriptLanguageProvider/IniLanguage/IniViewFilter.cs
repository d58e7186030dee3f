/*
 * Provides the view filter for INI documents on top of the Antlr package's view filter base. It
 * passes the code window manager and text view straight to the base constructor and answers false
 * to the declaration, definition and reference navigation queries.
 */
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Language.Intellisense;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Package;
using Antlr.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.IniLanguage
{
    public class IniViewFilter : AntlrViewFilter
    {
        #region Constructors
        /// <summary>
        /// Adds no setup of its own, because all wiring to the code window happens in the base
        /// constructor.
        /// </summary>
        public IniViewFilter(CodeWindowManager mgr, IVsTextView view)
            : base(mgr, view)
        {
        }
        #endregion
        #region AntlrViewFilter Public Properties
        /// <summary>
        /// Each of the three overrides returns a constant, regardless of the document's contents or
        /// the caret position.
        /// </summary>
        public override bool SupportGotoDeclaration
        {
            get
            {
                return false;
            }
        }

        public override bool SupportGotoDefinition
        {
            get
            {
                return false;
            }
        }

        public override bool SupportGotoReference
        {
            get
            {
                return false;
            }
        }
        #endregion

    }
}
