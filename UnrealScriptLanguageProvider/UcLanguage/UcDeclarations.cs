/*
 * Supplies the completion list for UnrealScript and decides which typed characters accept the
 * selected completion. The commit-character set is read once at construction from the package's
 * IntelliSense options, with a fixed fallback set when those options are unavailable. OnCommit can
 * decline a commit on ':' after certain punctuation, or on space when the options disable
 * commit-on-space. Both paths return the typed text unchanged instead of calling the base commit.
 */
using VelraVik.UnrealScriptLanguageProvider;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility;
using Pimp.VisualStudio.Utility.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    public class UcDeclarations : Antlr.VisualStudio.Package.AntlrDeclarations
    {
        /// <summary>
        /// Holds null when the package or its options are missing, or when CommitCharacters is
        /// null. In that case IsCommitChar falls back to its fixed switch.
        /// </summary>
        private string _commitCharacters;

        public UcDeclarations(params Antlr.VisualStudio.Package.IDeclaration[] declarations)
            : this((IEnumerable<Antlr.VisualStudio.Package.IDeclaration>)declarations)
        {
        }

        public UcDeclarations(IEnumerable<Antlr.VisualStudio.Package.IDeclaration> declarations)
            : base(declarations)
        {
            InitializeOptions();
        }

        /// <summary>
        /// Runs only from the constructor, so option changes made later affect only declaration
        /// lists created afterwards.
        /// </summary>
        private void InitializeOptions()
        {
            var package = UnrealScriptLanguageProviderPackage.Instance;
            if (package != null && package.IntelliSenseOptions != null)
            {
                TrackRecentCompletions = package.IntelliSenseOptions.RecentCompletions;

                var commitCharacters = package.IntelliSenseOptions.CommitCharacters;
                if (commitCharacters != null)
                {
                    // Always commit on newline or space
                    commitCharacters += " \r\n";
                    // For example, a configured "." becomes ". \r\n".
                    _commitCharacters = commitCharacters;
                }
            }
        }

        public override bool IsCommitChar(string textSoFar, int selected, char commitCharacter)
        {
            // When configured characters exist they are the only test, and the base implementation
            // is never consulted.
            if (_commitCharacters != null)
                return _commitCharacters.Contains(commitCharacter);

            // The fallback set adds space, period, semicolon and angle brackets. Any other
            // character is decided by the base class.
            switch (commitCharacter)
            {
            case ' ':
            case '.':
            case ';':
            case '<':
            case '>':
                return true;

            default:
                return base.IsCommitChar(textSoFar, selected, commitCharacter);
            }
        }

        public override string OnCommit(IVsTextView textView, string textSoFar, char commitCharacter, int index, ref TextSpan initialExtent)
        {
            // When ':' follows one of the tokens checked below, the typed text is kept as-is
            // instead of the completion.
            if (commitCharacter == ':')
            {
                Microsoft.VisualStudio.Package.LanguageService service = VSServices.GetGlobalService<UcLanguageService>();
                if (service != null)
                {
                    Microsoft.VisualStudio.Package.Source source = service.GetSource(textView.GetBuffer());
                    if (source != null)
                    {
                        // The walker starts where the completed word begins. MovePrevious steps to
                        // the token just before it.
                        var walker = new Antlr.VisualStudio.Package.TokenInfoWalker(source, initialExtent.iStartLine, initialExtent.iStartIndex);
                        if (walker.MovePrevious())
                        {
                            // A null token text is treated as empty so the comparisons below
                            // cannot throw.
                            string currentText = walker.CurrentText ?? string.Empty;
                            if (currentText == "}" || currentText == "{" || currentText == ";" || currentText == ":")
                                return textSoFar;
                        }
                    }
                }
            }
            else if (commitCharacter == ' ')
            {
                var package = UnrealScriptLanguageProviderPackage.Instance;
                // Space still counts as a commit character in IsCommitChar. Returning the typed
                // text here is what stops the completion when CommitOnSpace is off.
                if (package != null && package.IntelliSenseOptions != null && !package.IntelliSenseOptions.CommitOnSpace)
                    return textSoFar;
            }

            return base.OnCommit(textView, textSoFar, commitCharacter, index, ref initialExtent);
        }

        /// <summary>
        /// Only forwards to the base implementation, so auto-complete behavior is unchanged.
        /// </summary>
        public override char OnAutoComplete(IVsTextView textView, string committedText, char commitCharacter, int index)
        {
            return base.OnAutoComplete(textView, committedText, commitCharacter, index);
        }
    }
}
