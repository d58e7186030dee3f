/*
 * Presents a UcType as a completion declaration by forwarding each IDeclaration member to the
 * wrapped type, except DropDownText, which always returns null.
 */
using Microsoft.VisualStudio.TextManager.Interop;
using Antlr.VisualStudio.Package;
using System.Drawing;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public class NamedClassDeclaration : IDeclaration
    {
        /// <summary>
        /// Read on every property access rather than copied at construction, so each value comes
        /// from the type at the moment it is requested.
        /// </summary>
        private readonly UcType _type;

        public NamedClassDeclaration(UcType type)
        {
            _type = type;
        }

        #region IDeclaration Members

        public CodeElementLocation Location
        {
            get
            {
                return _type.Location;
            }
        }

        public IconImageIndex Glyph
        {
            get
            {
                return _type.Glyph;
            }
        }

        /// <summary>
        /// Unlike the other members, this one does not consult the wrapped type.
        /// </summary>
        public string DropDownText
        {
            get
            {
                return null;
            }
        }

        public string InsertText
        {
            get
            {
                return _type.InsertText;
            }
        }

        public string DisplayText
        {
            get
            {
                return _type.DisplayText;
            }
        }

        public string DataTipText
        {
            get
            {
                return _type.DataTipText;
            }
        }

        public string Description
        {
            get
            {
                return _type.Description;
            }
        }

        public Color ForegroundColor
        {
            get
            {
                return _type.ForegroundColor;
            }
        }

        public Color BackgroundColor
        {
            get
            {
                return _type.BackgroundColor;
            }
        }

        #endregion
    }
}
