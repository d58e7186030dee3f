/*
 * Describes where a code element sits in source files. CodeElementLocation pairs a declaration
 * span with a definition span, each a CodeSpan. A CodeSpan wraps a TextSpan, an optional file name
 * and a second Seek span, and exposes its ends as CodeAddress values. A start line of -1 marks
 * emptiness in both CodeAddress and CodeSpan, and the shared Empty instances use that marker.
 * Ordering goes through CodeAddress: file name, then line, then column.
 */
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// Created upon request for a location of a code element.
    /// </summary>
    public class CodeElementLocation
    {
        public static readonly CodeElementLocation Empty = new CodeElementLocation() 
        { 
            DeclarationLocation = CodeSpan.Empty,
            DefinitionLocation = CodeSpan.Empty
        };

        public CodeSpan DeclarationLocation { get; set; }
        public CodeSpan DefinitionLocation { get; set; }

        public bool IsEmpty
        {
            // A null span counts as empty, so a location with only one of its two spans set is
            // still non-empty.
            get { return (DeclarationLocation == null || DeclarationLocation.IsEmpty)
                          && (DefinitionLocation == null || DefinitionLocation.IsEmpty); }
        }
    }

    public class CodeAddress : System.IComparable<CodeAddress>
    {
        public static readonly CodeAddress Empty = new CodeAddress { Line = -1 };

        public CodeAddress()
        {
        }

        public CodeAddress(string fileName, int line, int column)
        {
            FileName = fileName;
            Line = line;
            Column = column;
        }

        public string FileName
        {
            get;
            set;
        }

        public int Line
        {
            get;
            set;
        }

        public int Column
        {
            get;
            set;
        }

        public bool IsEmpty
        {
            get { return (this.Line == -1); }
        }

        public int CompareTo(CodeAddress other)
        {
            int res = System.String.Compare(FileName, other.FileName, System.StringComparison.OrdinalIgnoreCase);
            // Lines and columns compare by subtraction, so only the sign matters: ("A.g",3,5)
            // against ("a.g",3,9) has equal names and equal lines, and returns -4.
            if (res == 0)
                res = this.Line - other.Line;
            if (res == 0)
                res = this.Column - other.Column;
            return res;
        }
    }

    public class CodeSpan : System.IComparable<CodeSpan>
    {
        public static readonly CodeSpan Empty = new CodeSpan { Span = new TextSpan { iStartLine = -1 } }; 

        public CodeSpan()
        {
        }

        /// <summary>
        /// With no separate seek span given, the span itself also serves as Seek.
        /// </summary>
        public CodeSpan(TextSpan span) : this(null, span, span)
        {
        }

        public CodeSpan(string fileName, TextSpan span) : this(fileName, span, span)
        {
        }

        public CodeSpan(string fileName, TextSpan span, TextSpan seek)
        {
            FileName = fileName;
            Span = span;
            Seek = seek;
        }

        public string FileName
        {
            get;
            set;
        }

        public TextSpan Span
        {
            get;
            set;
        }

        public TextSpan Seek
        {
            get;
            set;
        }

        public bool IsEmpty
        {
            get { return (Span.iStartLine == -1); }
        }

        /// <summary>
        /// Start and End build a new CodeAddress on each read; for Empty, Start has Line -1 and so
        /// is empty too.
        /// </summary>
        public CodeAddress Start
        {
            get
            {
                return new CodeAddress(FileName, Span.iStartLine, Span.iStartIndex);
            }
        }

        public CodeAddress End
        {
            get
            {
                return new CodeAddress(FileName, Span.iEndLine, Span.iEndIndex);
            }
        }

        public bool ContainsExclusive(TextAddress location)
        {
            return TextSpanHelper.ContainsExclusive(this.Span, location.line, location.index);
        }

        public bool ContainsExclusive(int line, int col)
        {
            return TextSpanHelper.ContainsExclusive(this.Span, line, col);
        }

        public bool ContainsInclusive(TextAddress location)
        {
            return TextSpanHelper.ContainsInclusive(this.Span, location.line, location.index);
        }

        public bool ContainsInclusive(int line, int col)
        {
            return TextSpanHelper.ContainsInclusive(this.Span, line, col);
        }

        /// <summary>
        /// Only start addresses are compared, so two spans with the same start but different ends
        /// compare as 0.
        /// </summary>
        public int CompareTo(CodeSpan other)
        {
            return Start.CompareTo(other.Start);
        }
    }
}
