/*
 * Turns Visual Studio code snippets into completion declarations. SnippetDeclarations keeps only
 * snippets with a non-empty shortcut. It wraps each of them as a SnippetDeclaration, which inserts
 * and displays the shortcut, uses the Snippet glyph, and shows the shortcut and description
 * together as its tip.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Antlr.VisualStudio.Package
{
    public class SnippetDeclaration : IDeclaration
    {
        public SnippetDeclaration(string shortcut, string description)
        {
            ShortCut = shortcut;
            Description = description;
        }

        string ShortCut { get; set; }

        public CodeElementLocation Location { get { return null; } }
        public IconImageIndex Glyph { get { return IconImageIndex.Snippet; } }
        public string DropDownText { get { return null; } }
        public string InsertText { get { return ShortCut; } }
        public string DisplayText { get { return ShortCut; } }
        /// <summary>
        /// The tip puts the shortcut on its first line and the description below it.
        /// </summary>
        public string DataTipText { get { return ShortCut + "\n" + Description; } }
        public string Description { get; private set; }
        public Color ForegroundColor { get { return Color.Empty; } }
        public Color BackgroundColor { get { return Color.Empty; } }

        public override string ToString()
        {
            return "Snippet '" + DisplayText + "'";
        }
    }
    public class SnippetDeclarations : IDeclarationProvider
    {
        public SnippetDeclarations(IEnumerable<VsExpansion> snippets)
        {
            // The query is deferred: it reads the given sequence again and creates new
            // declarations each time Snippets is enumerated.
            Snippets = snippets
                .Where(snippet => !string.IsNullOrEmpty(snippet.shortcut))
                .Select(snippet => 
                    (IDeclaration)new SnippetDeclaration(snippet.shortcut, snippet.description));
        }
        public IEnumerable<IDeclaration> Snippets { get; set; }

        /// <summary>
        /// The operator argument is ignored.
        /// </summary>
        IEnumerable<IDeclaration> IDeclarationProvider.GetDeclarations(string op)
        {
            return Snippets;
        }
    }
}
