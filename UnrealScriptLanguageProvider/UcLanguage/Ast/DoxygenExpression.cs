/*
 * Represents a doxygen command token at a span of the source text and answers completion and
 * quick-info requests for it. It draws on the shared command sets in DoxygenDeclarations, chosen
 * by the token's first character.
 */
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using System.Collections.Generic;
using System.Linq;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public class DoxygenExpression : IExpression
    {
        private string _command;
        private TextSpan _span;

        public DoxygenExpression(string command, TextSpan span)
        {
            // A null command is stored as empty, so Evaluate can call StartsWith without a null
            // check. On completion an empty command receives both sets; on quick info it receives
            // nothing.
            _command = command ?? string.Empty;
            _span = span;
        }

        #region IExpression Members

        public TextSpan Span
        {
            get
            {
                return _span;
            }
        }

        /// <summary>
        /// The line and column arguments are ignored; only the reason and the stored command decide
        /// the result.
        /// </summary>
        public IEnumerable<IDeclaration> Evaluate(int line, int col, ParseReason reason)
        {
            switch (reason)
            {
            case ParseReason.CompleteWord:
            case ParseReason.MemberSelectAndHighlightBraces:
            case ParseReason.MemberSelect:
                if (_command.StartsWith("\\"))
                    return DoxygenDeclarations.SlashDeclarations;
                if (_command.StartsWith("@"))
                    return DoxygenDeclarations.AtDeclarations;
                // Text with neither prefix, such as an empty command, gets the '@' set followed by
                // the backslash set.
                return DoxygenDeclarations.AtDeclarations.Concat(DoxygenDeclarations.SlashDeclarations);

            case ParseReason.QuickInfo:
                if (!string.IsNullOrEmpty(_command))
                {
                    IEnumerable<IDeclaration> declarations = UcElementBase.EmptyDeclarations;
                    if (_command.StartsWith("\\"))
                        declarations = DoxygenDeclarations.SlashDeclarations;
                    else if (_command.StartsWith("@"))
                        declarations = DoxygenDeclarations.AtDeclarations;

                    // Keeps the entries whose InsertText equals the command exactly; a command
                    // with neither prefix is filtered from the empty set, so it yields nothing.
                    return declarations.Where(decl => decl.InsertText == _command);
                }
                else
                {
                    return UcElementBase.EmptyDeclarations;
                }

            default:
                return UcElementBase.EmptyDeclarations;
            }
        }

        /// <summary>
        /// Returns the same result as Evaluate for every input.
        /// </summary>
        public IEnumerable<IDeclaration> Evaluate2(int line, int col, ParseReason reason)
        {
            return Evaluate(line, col, reason);
        }

        #endregion
    }
}
