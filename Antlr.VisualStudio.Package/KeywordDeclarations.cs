/*
 * Offers a fixed list of keywords as completion declarations. KeywordDeclarations copies the list
 * once, at construction. Each time Keywords is enumerated, it wraps every entry in a new
 * KeywordDeclaration. Each declaration inserts and displays the keyword itself and uses the
 * Keyword glyph. It has no location, tip, description or colors.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Microsoft.VisualStudio.Package;

namespace Antlr.VisualStudio.Package
{
    public class KeywordDeclaration : IDeclaration
    {
        public KeywordDeclaration(string keyword)
        {
            Keyword = keyword;
        }

        string Keyword { get; set; }

        public CodeElementLocation Location { get { return null; } }
        public IconImageIndex Glyph { get { return IconImageIndex.Keyword; } }
        public string DropDownText { get { return null; } }
        public string InsertText { get { return Keyword; } }
        public string DisplayText { get { return Keyword; } }
        public string DataTipText { get { return null; } }
        public string Description { get { return null; } }
        public Color ForegroundColor { get { return Color.Empty; } }
        public Color BackgroundColor { get { return Color.Empty; } }

        public override string ToString()
        {
            return "Keyword '" + DisplayText + "'";
        }
    }

    public class KeywordDeclarations : IDeclarationProvider
    {
        readonly string[] _keywords;

        /// <summary>
        /// Shared instance with no keywords, returned by Empty.
        /// </summary>
        static readonly KeywordDeclarations _empty = 
            new KeywordDeclarations(new string[0]);

        public KeywordDeclarations(IEnumerable<string> keywords)
        {
            // ToArray takes a snapshot, so later changes to the source sequence are not seen.
            _keywords = keywords.ToArray();
        }

        public static KeywordDeclarations Empty { get { return _empty; } }

        public IEnumerable<IDeclaration> Keywords
        {
            get
            {
                foreach (string k in _keywords)
                    yield return new KeywordDeclaration(k);
            }
        }

        /// <summary>
        /// The operator argument is ignored, so every call returns the full keyword list.
        /// </summary>
        IEnumerable<IDeclaration> IDeclarationProvider.GetDeclarations(string op)
        {
            return Keywords;
        }
    }
}
