namespace VelraVik.UnrealScriptLanguageProvider.IniLanguage {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Antlr.Runtime;
    using Antlr.VisualStudio.Package;

    using Microsoft.VisualStudio.Package;
    using Microsoft.VisualStudio.TextManager.Interop;

    /// <summary>
    /// A class which scans ini configuration files for the colorizer.
    /// </summary>
    internal class IniColorizerScanner : IAntlrScanner {
        /// <summary>
        /// The lexer and the token enumerator persist across calls for one source string. SetSource
        /// drops them so that the next call lexes again from Offset.
        /// </summary>
        private IniGrammarLexer _lexer;
        private IEnumerator<IToken> _tokenEnum;
        private ScannerState _state;

        /// <summary>
        /// Initializes a new instance of the <see cref="IniColorizerScanner"/> class.
        /// </summary>
        /// <param name="language">The language service to which the source is related.</param>
        /// <param name="buffer">The buffer to scan.</param>
        public IniColorizerScanner(IniLanguageService language, IVsTextLines buffer) {
            this.Language = language;
            this.Buffer = buffer;

            // With any other configuration type, both colours keep default(TokenColor).
            IniConfiguration config = language.Configuration as IniConfiguration;
            if (config != null) {
                this.ConfigSectionColor = config.ConfigSectionColor;
                this.ConfigKeyColor = config.ConfigKeyColor;
            }
        }

        private IniLanguageService Language { get; set; }

        private IVsTextLines Buffer { get; set; }

        private TokenColor ConfigSectionColor { get; set; }
        private TokenColor ConfigKeyColor { get; set; }

        private String Source { get; set; }

        private Int32 Offset { get; set; }

        private Int32 Line { get; set; }

        /// <summary>
        /// Sets the source.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="offset">The offset.</param>
        public void SetSource(String source, Int32 offset) {
            this.Source = source;
            this.Offset = offset;
            this._lexer = null;
            this._tokenEnum = null;
        }

        #region IScanner Members

        /// <summary>
        /// Called for each token in the buffer providing information about the token.
        /// </summary>
        /// <param name="info">The <see cref="TokenInfo"/> a class that has members set with information about the current token.</param>
        /// <param name="state">The state maintained by the source if rescans are needed.</param>
        /// <returns><see langword="true"/> if a token is returned, otherwise <see langword="false"/>.</returns>
        public bool ScanTokenAndProvideInfoAboutIt(TokenInfo info, ref Int32 state) {
            // Offset reaching the length means everything has been consumed. An empty source
            // returns false at once.
            if (this.Offset == this.Source.Length) {
                return false;
            }

            this._state.State = state;
            String tokenText = string.Empty;
            TokenTriggers triggers = info.Trigger;

            //// If this is a new parse
            if (this._tokenEnum == null) {
                // A new parse starts outside a section and before any '=', whatever flags came in
                // through state.
                this._state.InConfigSection = false;
                this._state.HasEquals = false;

                // Only the text from Offset onward is lexed. The reported indexes still refer to
                // the whole source because Offset is added to them.
                MutableStringStream istream = new MutableStringStream(this.Offset == 0 ? this.Source : this.Source.Substring(this.Offset));
                this._lexer = new IniGrammarLexer(istream);

                AntlrTokenStream tstream = new AntlrTokenStream(this._lexer, true);
                this._tokenEnum = tstream.Cast<IToken>().GetEnumerator();
            }

            //// This is our next iteration
            if (this._tokenEnum != null && !this._tokenEnum.MoveNext()) {
                return false;
            }

            if (this._tokenEnum != null) {
                IToken token = this._tokenEnum.Current;

                tokenText = token.Text.ToLowerInvariant();

                //// set the token code here
                info.Token = token.Type;

                //// Default values
                info.Type = TokenType.Text;
                info.Color = TokenColor.Text;

                switch (token.Type) {
                    case IniGrammarLexer.COMMENT:
                        info.Type = TokenType.Comment;
                        info.Color = TokenColor.Comment;
                        break;
                    case IniGrammarLexer.LBRACKET:
                        triggers |= TokenTriggers.MatchBraces;
                        info.Type = TokenType.Delimiter;
                        // The opening token sets the section colour and flag only when scanning
                        // started at position 0.
                        if (this.Offset == 0) {
                            info.Color = this.ConfigSectionColor;
                            this._state.InConfigSection = true;
                        }
                        break;
                    case IniGrammarLexer.RBRACKET:
                        triggers |= TokenTriggers.MatchBraces;
                        info.Type = TokenType.Delimiter;
                        // A closing token takes the section colour only when a section is open,
                        // and it then ends that section.
                        if (this._state.InConfigSection) {
                            info.Color = this.ConfigSectionColor;
                            this._state.InConfigSection = false;
                        }
                        break;
                    case IniGrammarLexer.EQ:
                        info.Type = TokenType.Operator;
                        info.Color = TokenColor.Text;
                        // Tokens after the first '=' keep their own colour instead of the key
                        // colour.
                        this._state.HasEquals = true;
                        break;
                    case IniGrammarLexer.STRING_CONSTANT:
                        info.Type = TokenType.String;
                        info.Color = TokenColor.String;
                        break;
                    case IniGrammarLexer.WS:
                        info.Type = TokenType.WhiteSpace;
                        break;
                    default:
                        info.Type = TokenType.Text;
                        break;
                }

                // Comments and tokens already in the section colour are left alone. Inside a
                // section everything else takes the section colour, and before any '=' it takes
                // the key colour. For "Name=Foo", "Name" gets the key colour and "=" stays Text.
                if (info.Color != this.ConfigSectionColor && info.Color != TokenColor.Comment) {
                    if (this._state.InConfigSection) {
                        info.Color = this.ConfigSectionColor;
                    }
                    else if (!this._state.HasEquals) {
                        info.Color = this.ConfigKeyColor;
                    }
                }
            }
            else {
                return false;
            }

            // A zero-length token ends the scan, because otherwise Offset would never advance.
            if (tokenText.Length == 0) {
                return false;
            }

            // Indexes are inclusive: a 4-character token at offset 5 spans positions 5 to 8.
            info.StartIndex = this.Offset;
            this.Offset += tokenText.Length;

            info.EndIndex = this.Offset - 1; //// -1 because this should be the first character pos (index) of the next token!
            info.Trigger = triggers;
            // The flags go back through state because _state is reloaded from state on every call.
            state = this._state.State;

            return true;
        }
        #endregion

        #region IAntlrScanner Members

        /// <summary>
        /// Sets the line being colorized.
        /// </summary>
        /// <param name="line">The line that requires colorization.</param>
        void IAntlrScanner.SetLine(Int32 line) {
            this.Line = line;
        }

        /// <summary>
        /// Closes the scanner and releases resources.
        /// </summary>
        void IAntlrScanner.CloseScanner() {
        }
        #endregion

        /// <summary>
        /// Packs the scanner flags into the int state that the colorizer keeps. Bits outside Flags
        /// pass through unchanged.
        /// </summary>
        internal struct ScannerState {
            private Int32 _state;

            public ScannerState(Int32 state) {
                this._state = state;
            }

            public Int32 State {
                get { return this._state; }
                set { this._state = value; }
            }

            #region Convenience getters/setters
            private Boolean GetValue(Flags flag) {
                return ((this.State & (Int32)flag) == (Int32)flag);
            }

            private void SetValue(Flags flag, Boolean value) {
                // The bit is cleared before it is set, so other bits are never touched and setting
                // false really clears it.
                this.State &= ~(Int32)flag;
                if (value) {
                    this.State |= (Int32)flag;
                }
            }
            #endregion

            public Boolean InConfigSection {
                get { return this.GetValue(Flags.InConfigSection); }
                set { this.SetValue(Flags.InConfigSection, value); }
            }

            public Boolean HasEquals {
                get { return this.GetValue(Flags.HasEquals); }
                set { this.SetValue(Flags.HasEquals, value); }
            }

            [Flags]
            private enum Flags {
                InConfigSection = 0x00000001,
                /// <summary>
                /// The bits must stay distinct. Any new flag needs an unused bit.
                /// </summary>
                HasEquals = 0x00000080,
            }
        }
    }
}
