/*
 * Wraps a package-scanner export as a completion and quick-info entry, and supplies a declaration
 * list whose replaced span is the object name typed after an apostrophe. The entry inserts and
 * displays the export's full name. Its description is ClassName'FullName', with the package path
 * on a second line. Location and drop-down text return null, and both colours return Color.Empty.
 */
using System;
using System.Drawing;
using Antlr.VisualStudio.Package;
using Pimp.VisualStudio.Utility.Extensions;
using VelraVik.UnrealScriptLanguageProvider.UcProject;
using Export = VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache.PackageScanner.Export;
using Source = Microsoft.VisualStudio.Package.Source;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public class NamedObjectDeclaration : IDeclaration
    {
        private readonly Export _export;

        public NamedObjectDeclaration(Export export)
        {
            if (export == null)
            {
                throw new ArgumentNullException("export");
            }

            _export = export;
        }

        public string InsertText
        {
            get { return _export.FullName; }
        }

        public string DataTipText
        {
            get
            {
                return string.Format("{0}'{1}'\nPackage: {2}", _export.ClassName, _export.FullName,
                                     _export.PackagePath);
            }
        }

        public IconImageIndex Glyph
        {
            get { return IconImageIndex.ObjectFile; }
        }

        #region IDeclaration Members

        CodeElementLocation IDeclaration.Location
        {
            get { return null; }
        }

        string IDeclaration.DropDownText
        {
            get { return null; }
        }

        string IDeclaration.DisplayText
        {
            get { return InsertText; }
        }

        string IDeclaration.Description
        {
            get { return DataTipText; }
        }

        Color IDeclaration.ForegroundColor
        {
            get { return Color.Empty; }
        }

        Color IDeclaration.BackgroundColor
        {
            get { return Color.Empty; }
        }

        #endregion
    }


    public class NamedObjectDeclarations : UcDeclarations
    {
        public NamedObjectDeclarations(IDeclaration[] declarations)
            : base(declarations)
        {
        }

        #region IDeclarations Members

        /// <summary>
        /// Sets the span to replace, starting just after the last apostrophe before the caret. For
        /// example, on the line Texture'Pkg.Na with the caret at column 14, startIdx is 8. With no
        /// apostrophe, LastIndexOf gives -1, so startIdx is 0.
        /// </summary>
        public override bool GetInitialExtent(Microsoft.VisualStudio.TextManager.Interop.IVsTextView textView, out int line,
                                              out int startIdx, out int endIdx)
        {
            if (Microsoft.VisualStudio.ErrorHandler.Succeeded(textView.GetCaretPos(out line, out endIdx)))
            {
                string text = textView.GetLine(line);
                startIdx = text.Substring(0, endIdx).LastIndexOf('\'') + 1;

                // Moves endIdx forward over letters, digits, dots and underscores, so that part of
                // a name lying right of the caret is replaced too.
                while (endIdx < text.Length - 1 &&
                       (char.IsLetterOrDigit(text[endIdx]) || text[endIdx] == '.' || text[endIdx] == '_'))
                {
                    endIdx++;
                }

                return true;
            }

            // If the caret position cannot be read, the base class picks the extent.
            return base.GetInitialExtent(textView, out line, out startIdx, out endIdx);
        }

        #endregion
    }
}
