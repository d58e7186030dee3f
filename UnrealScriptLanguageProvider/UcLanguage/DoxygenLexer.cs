using System.Text;
using System.Text.RegularExpressions;
using Antlr.Runtime;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    /// <summary>
    /// Lexes the text of one doc comment for its Doxygen commands. A command ('@' or '\' and a
    /// word, not inside a word such as an e-mail address) is a TAG on the default channel; a param
    /// command with no parameter name after it is a TAG_PARAM_ERROR. Everything else is TEXT on the
    /// hidden channel. The token types follow the parser's vocabulary, so the colorizer and the
    /// expression lookup tell them from the script tokens.
    /// </summary>
    public class DoxygenLexer : Lexer
    {
        public const int TAG = 178;
        public const int TAG_PARAM_ERROR = 179;
        public const int TEXT = 180;

        /// <summary>
        /// The parameter name that must follow a param command, as DocComment reads it.
        /// </summary>
        private static readonly Regex ParamNamePattern = new Regex(@"^(?:\s*\[(?:out|in)\]\s*|\s+)[a-zA-Z_]", RegexOptions.Compiled);

        public DoxygenLexer()
        {
        }

        public DoxygenLexer(ICharStream input)
            : base(input)
        {
        }

        public override string GrammarFileName
        {
            get { return "DoxygenLexer"; }
        }

        public override void mTokens()
        {
            if (IsTagStart())
            {
                MatchTag();
                return;
            }

            // Text runs up to the next character that may start a command.
            do
            {
                input.Consume();
            }
            while (input.LA(1) != CharStreamConstants.EndOfFile && !IsTagStart());

            state.type = TEXT;
            state.channel = TokenChannels.Hidden;
        }

        private void MatchTag()
        {
            input.Consume();
            var word = new StringBuilder();
            while (IsWordChar(input.LA(1)))
            {
                word.Append((char)input.LA(1));
                input.Consume();
            }

            state.type = TAG;
            state.channel = TokenChannels.Default;
            if (word.ToString() == "param" && !ParamNamePattern.IsMatch(LookAheadText()))
                state.type = TAG_PARAM_ERROR;
        }

        /// <summary>
        /// True at '@' or '\' followed by a letter, where the character before is no word
        /// character.
        /// </summary>
        private bool IsTagStart()
        {
            int c = input.LA(1);
            if (c != '@' && c != '\\')
                return false;

            int next = input.LA(2);
            if (next == CharStreamConstants.EndOfFile || !char.IsLetter((char)next))
                return false;

            return input.Index == 0 || !IsWordChar(input.LA(-1));
        }

        /// <summary>
        /// The rest of the current line, without consuming it.
        /// </summary>
        private string LookAheadText()
        {
            var text = new StringBuilder();
            for (int i = 1; ; i++)
            {
                int c = input.LA(i);
                if (c == CharStreamConstants.EndOfFile || c == '\n' || c == '\r')
                    break;

                text.Append((char)c);
            }

            return text.ToString();
        }

        private static bool IsWordChar(int c)
        {
            return c != CharStreamConstants.EndOfFile && (char.IsLetterOrDigit((char)c) || c == '_');
        }
    }
}
