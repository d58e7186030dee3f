// Stand-in for Microsoft.VisualStudio.Extensions.BlockTagger.BraceParser, which no package serves. Own code,
// written from what Pimp.UnrealScript.BlockTagger calls: it scans a snapshot's braces outside strings,
// names and comments, builds the CodeBlock tree and lets the subclass type each block from its statement.

#region --- Using Directives ---

using System;
using System.Text;
using System.Text.RegularExpressions;

using Microsoft.VisualStudio.Text;

using Pimp.UnrealScript.BlockTagger;

#endregion

namespace Microsoft.VisualStudio.Extensions.BlockTagger {
    public abstract class BraceParser : IParser {
        /// <summary>
        /// Types a block from the statement before its opening brace (comments and literals blanked,
        /// white space collapsed).
        /// </summary>
        protected abstract BlockType FindType(CodeBlock parent, string statement);

        /// <summary>
        /// True when word stands in text as a whole word, not as a part of a longer identifier.
        /// </summary>
        protected static bool ContainsWord(string text, string word, StringComparison comparison) {
            for (int i = text.IndexOf(word, comparison); i >= 0; i = text.IndexOf(word, i + 1, comparison)) {
                int end = i + word.Length;
                if ((i == 0 || !IsWordChar(text[i - 1])) && (end == text.Length || !IsWordChar(text[end])))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the root block, or null when abort answered true. A statement begins after the last
        /// semicolon outside parentheses, or brace, before the block. A stray closing brace is ignored;
        /// a block left open ends with the snapshot.
        /// </summary>
        public CodeBlock Parse(ITextSnapshot snapshot, AbortCheck abort) {
            string code = BlankOut(snapshot.GetText());
            var root = new CodeBlock(null, BlockType.Unknown, string.Empty, new SnapshotSpan(snapshot, 0, snapshot.Length));
            CodeBlock current = root;
            int statementStart = 0, parens = 0;
            for (int i = 0; i < code.Length; i++) {
                switch (code[i]) {
                    case '{':
                        if (abort != null && abort())
                            return null;
                        while (statementStart < i && char.IsWhiteSpace(code[statementStart]))
                            statementStart++;
                        string statement = Regex.Replace(code.Substring(statementStart, i - statementStart), @"\s+", " ").Trim();
                        current = new CodeBlock(current, FindType(current, statement), statement,
                            new SnapshotSpan(snapshot, statementStart, i + 1 - statementStart));
                        statementStart = i + 1;
                        parens = 0;
                        break;
                    case '}':
                        if (current != root) {
                            current.Span = new SnapshotSpan(snapshot, Span.FromBounds(current.Span.Start, i + 1));
                            current = current.Parent;
                        }
                        statementStart = i + 1;
                        parens = 0;
                        break;
                    case '(':
                        parens++;
                        break;
                    case ')':
                        parens = Math.Max(0, parens - 1);
                        break;
                    case ';':
                        // the semicolons of a for header don't end its statement
                        if (parens == 0)
                            statementStart = i + 1;
                        break;
                }
            }
            for (; current != root; current = current.Parent)
                current.Span = new SnapshotSpan(snapshot, Span.FromBounds(current.Span.Start, code.Length));
            return root;
        }

        private static bool IsWordChar(char c) {
            return char.IsLetterOrDigit(c) || c == '_';
        }

        // Replaces comments, "strings" and 'names' by spaces (line breaks stay), so positions keep their place.
        private static string BlankOut(string text) {
            var code = new StringBuilder(text);
            for (int i = 0; i < text.Length; i++) {
                int end;
                if (text[i] == '/' && i + 1 < text.Length && text[i + 1] == '/') {
                    end = text.IndexOf('\n', i);
                    if (end < 0)
                        end = text.Length;
                }
                else if (text[i] == '/' && i + 1 < text.Length && text[i + 1] == '*') {
                    end = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    end = end < 0 ? text.Length : end + 2;
                }
                else if (text[i] == '"' || text[i] == '\'') {
                    // a literal ends at its closing quote, or at the line's end when it has none
                    end = i + 1;
                    while (end < text.Length && text[end] != text[i] && text[end] != '\n')
                        end += text[end] == '\\' && end + 1 < text.Length && text[end + 1] != '\n' ? 2 : 1;
                    if (end < text.Length && text[end] == text[i])
                        end++;
                }
                else
                    continue;
                for (int j = i; j < end; j++)
                    if (text[j] != '\n' && text[j] != '\r')
                        code[j] = ' ';
                i = end - 1;
            }
            return code.ToString();
        }
    }
}
