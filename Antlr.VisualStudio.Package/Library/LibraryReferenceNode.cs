/*
 * A leaf for one line of a file that refers to an owner node, built from a zero-based line number.
 * Its default text reads that line from disk on each request and appends it, trimmed, to the
 * file-and-line label. It allows going to source only after a caller has set ValidReference to
 * true.
 */
using System.IO;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// A line of a file that refers to a node, shown as "file(line): text of the line". Only a
    /// valid reference can be gone to.
    /// </summary>
    public class LibraryReferenceNode : AntlrLibraryNode
    {
        public LibraryReferenceNode(AntlrLanguageService languageService, AntlrLibraryNode owner, string fileName, int line)
            : base(languageService)
        {
            Owner = owner;
            FileName = fileName;
            Line = line;
            Glyph = IconImageIndex.Reference;
            ExpandedGlyph = IconImageIndex.Reference;
            DisplayText = string.Format("{0}({1})", fileName, line + 1);
            // Declaration and definition both point at this line, with start and end columns left
            // at zero.
            CodeSpan span = new CodeSpan(fileName, new TextSpan { iStartLine = line, iEndLine = line });
            Location = new CodeElementLocation { DeclarationLocation = span, DefinitionLocation = span };
        }

        public AntlrLibraryNode Owner { get; private set; }

        public string FileName { get; private set; }

        public int Line { get; private set; }

        public bool ValidReference { get; set; }

        public override LibraryListType? ListType
        {
            get { return LibraryListType.Members; }
        }

        public override bool? Expandable
        {
            get { return false; }
        }

        public override string GetText(TreeTextOptions type)
        {
            // Only the default text reads the file; every other text kind goes to the base class.
            if (type != TreeTextOptions.Default)
                return base.GetText(type);
            string lineText = ReadLine();
            // If the file or line can't be read, the label is returned alone, without ": ".
            return lineText == null ? DisplayText : DisplayText + ": " + lineText.Trim();
        }

        public override bool CanGoToSource(VSOBJGOTOSRCTYPE type)
        {
            return ValidReference && base.CanGoToSource(type);
        }

        private string ReadLine()
        {
            // An empty name or a missing file yields null. Otherwise the whole file is read on
            // every call.
            if (string.IsNullOrEmpty(FileName) || !File.Exists(FileName))
                return null;
            string[] lines = File.ReadAllLines(FileName);
            // A line beyond the file's end, or a negative line, yields null.
            return Line >= 0 && Line < lines.Length ? lines[Line] : null;
        }
    }
}
