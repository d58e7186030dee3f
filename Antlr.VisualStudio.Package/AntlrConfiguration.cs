/*
 * Holds the per-language settings that the language service reads: feature switches that default
 * to off, an empty name, default comment info, and the colorable items shown in the editor's color
 * settings. Subclasses call CreateColor to add their own items. Each call appends one item and
 * returns its 1-based position as a TokenColor, so a scanner can tag tokens with that value and
 * the service's GetColorableItem maps it back to the item.
 */
using System.Collections.Generic;
using System.Drawing;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// What a grammar-based language supports, its comment markers and its colors. The colorable
    /// items start with the five standard ones, so that TokenColor.Keyword to TokenColor.Number
    /// keep their meaning; CreateColor appends a custom item and returns its TokenColor.
    /// </summary>
    public abstract class AntlrConfiguration
    {
        /// <summary>
        /// Each default uses a palette COLORINDEX, empty RGB overrides and the default font.
        /// </summary>
        private readonly List<ColorableItem> _colorableItems = new List<ColorableItem>
        {
            new ColorableItem("Keyword", "Keyword", COLORINDEX.CI_BLUE, COLORINDEX.CI_USERTEXT_BK, Color.Empty, Color.Empty, FONTFLAGS.FF_DEFAULT),
            new ColorableItem("Comment", "Comment", COLORINDEX.CI_DARKGREEN, COLORINDEX.CI_USERTEXT_BK, Color.Empty, Color.Empty, FONTFLAGS.FF_DEFAULT),
            new ColorableItem("Identifier", "Identifier", COLORINDEX.CI_SYSPLAINTEXT_FG, COLORINDEX.CI_USERTEXT_BK, Color.Empty, Color.Empty, FONTFLAGS.FF_DEFAULT),
            new ColorableItem("String", "String", COLORINDEX.CI_MAROON, COLORINDEX.CI_USERTEXT_BK, Color.Empty, Color.Empty, FONTFLAGS.FF_DEFAULT),
            new ColorableItem("Number", "Number", COLORINDEX.CI_SYSPLAINTEXT_FG, COLORINDEX.CI_USERTEXT_BK, Color.Empty, Color.Empty, FONTFLAGS.FF_DEFAULT)
        };

        public virtual string Name
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// When true, the service pre-parses the matching files of each opened project in the
        /// background.
        /// </summary>
        public virtual bool SupportsPreParsing
        {
            get { return false; }
        }

        /// <summary>
        /// The service reads this when it builds the char stream the lexer reads.
        /// </summary>
        public virtual bool CaseInsensitiveLookahead
        {
            get { return false; }
        }

        /// <summary>
        /// Decides whether the service creates a library manager during Initialize.
        /// </summary>
        public virtual bool SupportsSymbolBrowsingTools
        {
            get { return false; }
        }

        public virtual bool SupportsDebugging
        {
            get { return false; }
        }

        public virtual CommentInfo CommentInfo
        {
            get { return new CommentInfo(); }
        }

        /// <summary>
        /// The colorable items in order; item i has the TokenColor i + 1.
        /// </summary>
        public IList<ColorableItem> ColorableItems
        {
            get { return _colorableItems; }
        }

        /// <summary>
        /// The shorter overloads forward to the full one with empty RGB colors and, unless given,
        /// no bold or italic.
        /// </summary>
        protected TokenColor CreateColor(string name, string displayName, COLORINDEX foreground, COLORINDEX background)
        {
            return CreateColor(name, displayName, foreground, Color.Empty, background, Color.Empty, false, false);
        }

        protected TokenColor CreateColor(string name, string displayName, COLORINDEX foreground, COLORINDEX background, bool bold, bool italic)
        {
            return CreateColor(name, displayName, foreground, Color.Empty, background, Color.Empty, bold, italic);
        }

        protected TokenColor CreateColor(string name, string displayName, COLORINDEX foreground, Color foregroundRgb, COLORINDEX background, Color backgroundRgb)
        {
            return CreateColor(name, displayName, foreground, foregroundRgb, background, backgroundRgb, false, false);
        }

        protected TokenColor CreateColor(string name, string displayName, COLORINDEX foreground, Color foregroundRgb, COLORINDEX background, Color backgroundRgb, bool bold, bool italic)
        {
            FONTFLAGS flags = FONTFLAGS.FF_DEFAULT;
            if (bold)
                flags |= FONTFLAGS.FF_BOLD;
            // FONTFLAGS has no italic; an italic item keeps the default face.
            _colorableItems.Add(new ColorableItem(name, displayName, foreground, background, foregroundRgb, backgroundRgb, flags));
            // The item was just appended, so the count is its 1-based index. With only the five
            // defaults, the first custom item becomes TokenColor 6.
            return (TokenColor)_colorableItems.Count;
        }
    }
}
