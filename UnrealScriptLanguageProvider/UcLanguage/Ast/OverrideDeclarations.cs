/*
 * Drives a completion list for overriding methods that treats the word override, and the
 * whitespace after it, as part of the text being replaced. GetInitialExtent records that prefix in
 * a field, and GetBestMatch strips it before matching against the entries. OnCommit then reindents
 * the multi-line text that the chosen entry inserts.
 */
using System;
using System.Collections.Generic;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility;
using Pimp.VisualStudio.Utility.Extensions;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public class OverrideDeclarations : UcDeclarations
    {
        /// <summary>
        /// Set only when GetInitialExtent finds override before the caret.
        /// </summary>
        private string _leadingText;

        public OverrideDeclarations()
            : base(new IDeclaration[0])
        {
        }

        public OverrideDeclarations(params IDeclaration[] declarations)
            : base(declarations)
        {
        }

        public OverrideDeclarations(IEnumerable<IDeclaration> declarations)
            : base(declarations)
        {
        }

        public override bool GetInitialExtent(IVsTextView textView, out int line, out int startIdx,
                                              out int endIdx)
        {
            if (Microsoft.VisualStudio.ErrorHandler.Succeeded(textView.GetCaretPos(out line, out endIdx)))
            {
                string text = textView.GetText(line, 0, line, endIdx);
                // Searches only the text from the line start up to the caret. For example, with
                // four spaces, override, a space and fu, and the caret at 15: startIdx is 4, next
                // stops at 13, and the prefix is override plus one space.
                startIdx = text.IndexOf("override", StringComparison.OrdinalIgnoreCase);

                if (startIdx >= 0)
                {
                    int next = startIdx + "override".Length;
                    for (; next < text.Length && char.IsWhiteSpace(text[next]); next++)
                    {
                    }

                    _leadingText = text.Substring(startIdx, next - startIdx);

                    // The extent runs from the override keyword to the caret, so committing
                    // replaces the keyword as well.
                    return true;
                }
            }

            // Without the keyword or a readable caret, the base class picks the extent.
            return base.GetInitialExtent(textView, out line, out startIdx, out endIdx);
        }

        public override bool IsMatch(string textSoFar, int index)
        {
            return base.IsMatch(textSoFar, index);
        }

        public override bool IsPerfectMatch(string textSoFar, int index)
        {
            return base.IsPerfectMatch(textSoFar, index);
        }

        public override void GetBestMatch(string value, out int index, out bool uniqueMatch)
        {
            // Strip out the leading text since our declarations don't look like:
            // "override function foo();", but rather "function foo();"
            if (!string.IsNullOrEmpty(_leadingText) && value.StartsWith(_leadingText))
            {
                value = value.Substring(_leadingText.Length);
            }

            base.GetBestMatch(value, out index, out uniqueMatch);
        }

        public override string OnCommit(IVsTextView textView, string textSoFar, char commitCharacter, int index,
                                        ref TextSpan initialExtent)
        {
            // Each Environment.NewLine becomes the buffer's line break for the start line,
            // followed by the text left of the extent. As a result, every later line of the stub
            // starts at the same column as the override keyword.
            string text = base.OnCommit(textView, textSoFar, commitCharacter, index, ref initialExtent);

            var languageService = VSServices.GetGlobalService<UcLanguageService>();
            if (languageService != null)
            {
                var source = languageService.GetSource(textView.GetBuffer());
                string leadingText = textView.GetText(initialExtent.iStartLine, 0, initialExtent.iStartLine,
                                                      initialExtent.iStartIndex);

                string lineBreak = source.GetNewLine(initialExtent.iStartLine);
                text = text.Replace(Environment.NewLine, lineBreak + leadingText);
            }

            // Without the language service, the text is returned unchanged.
            return text;
        }
    }
}
