using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// An entry of the navigation bar: a type or a member with its span, glyph and, for a member,
    /// the type it belongs to.
    /// </summary>
    public class AntlrDropDownMember : DropDownMember
    {
        public AntlrDropDownMember(string name, TextSpan span, IconImageIndex glyph, DROPDOWNFONTATTR fontAttribute)
            : base(name, span, (int)glyph, fontAttribute)
        {
        }

        public string Name
        {
            get { return Label; }
        }

        public AntlrDropDownMember ParentType { get; set; }

        public new IconImageIndex Glyph
        {
            get { return (IconImageIndex)base.Glyph; }
            set { base.Glyph = (int)value; }
        }
    }
}
