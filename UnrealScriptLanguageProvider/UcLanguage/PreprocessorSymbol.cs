/*
 * Represents a preprocessor macro: its name, optional parameter names, replacement tokens, and the
 * source positions where it was defined and undefined. Expand lazily walks the replacement tokens,
 * substituting caller-supplied argument tokens for parameter references and stamping the remaining
 * tokens with the invoking token's position. _parameters and _replacement are public fields filled
 * in outside the constructor, so Expand yields nothing until _replacement holds tokens.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Antlr.Runtime;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    internal class PreprocessorSymbol
    {
        /// <summary>
        /// Replacement tokens of this type are the only ones checked as possible parameter
        /// references.
        /// </summary>
        private const int PreprocessorDirectiveTokenType = UcGrammarParser.DIRECTIVE;
        private const int ValidReplacementTokenType = UcGrammarParser.INTEGER;

        public string _text;
        public List<string> _parameters;
        public IToken[] _replacement;
        /// <summary>
        /// Both position arrays are copied snapshots, so later changes to the caller's sequence do
        /// not affect them.
        /// </summary>
        private PreprocessorState.SourcePosition[] _definedLine;
        private PreprocessorState.SourcePosition[] _undefLine;

        /// <summary>
        /// LINQ First throws on an empty position sequence, and the first position's token must be
        /// the same object as token, otherwise ArgumentException is thrown.
        /// </summary>
        public PreprocessorSymbol(IToken token, IEnumerable<PreprocessorState.SourcePosition> position)
        {
            _text = token.Text;
            _definedLine = position.ToArray();
            if (_definedLine.First().CurrentToken != token)
                throw new ArgumentException("The specified position does not match the token.");
        }

        public IEnumerable<PreprocessorState.SourcePosition> DefinedPosition
        {
            get { return _definedLine; }
        }

        /// <summary>
        /// Null until set; it can be set once, and a second assignment throws.
        /// </summary>
        public IEnumerable<PreprocessorState.SourcePosition> UndefinedPosition
        {
            get
            {
                return _undefLine;
            }

            set
            {
                if (_undefLine != null)
                    throw new InvalidOperationException("This symbol was already undefined.");

                _undefLine = value.ToArray();
            }
        }

        /// <summary>
        /// Nothing runs until the result is enumerated; source supplies the line and index data
        /// given to copied replacement tokens.
        /// </summary>
        public IEnumerable<IToken> Expand(CommonToken source, IEnumerable<IToken>[] arguments)
        {
            if (_replacement == null || _replacement.Length == 0)
            {
                yield break;
            }
            else
            {
                foreach (var replacementToken in _replacement)
                {
                    if (replacementToken.Type == PreprocessorDirectiveTokenType && replacementToken.Text == "#")
                    {
                        // Stringification
                        int argumentIndex = _parameters != null ? _parameters.Count : 0;
                        yield return new CommonToken(ValidReplacementTokenType, argumentIndex.ToString(CultureInfo.InvariantCulture))
                        {
                            CharPositionInLine = source.CharPositionInLine,
                            Line = source.Line,
                            StartIndex = source.StartIndex,
                            StopIndex = source.StopIndex
                        };
                        continue;
                    }

                    // Matching is ordinal and case-insensitive, so with parameters ["a","b"] a
                    // token "B" maps to index 1; a non-matching name falls through and is copied
                    // like ordinary text.
                    if (replacementToken.Type == PreprocessorDirectiveTokenType && _parameters != null)
                    {
                        // Parameter substitution
                        int parameterIndex = _parameters.FindIndex(arg => arg.Equals(replacementToken.Text, StringComparison.OrdinalIgnoreCase));
                        if (parameterIndex >= 0)
                        {
                            // A missing or null argument removes the reference entirely, emitting
                            // no tokens.
                            if (parameterIndex >= arguments.Length || arguments[parameterIndex] == null)
                                continue;

                            foreach (var replacement in arguments[parameterIndex])
                            {
                                // Argument tokens keep their own positions rather than the
                                // invoking token's.
                                yield return new CommonToken(replacement);
                            }

                            continue;
                        }
                    }

                    // Substitute the position
                    yield return new CommonToken(replacementToken)
                    {
                        CharPositionInLine = source.CharPositionInLine,
                        Line = source.Line,
                        StartIndex = source.StartIndex,
                        StopIndex = source.StopIndex
                    };
                }
            }
        }
    }
}
