/*
 * Colors UnrealScript text one line at a time for the Visual Studio colorizer and records local
 * variable names it sees along the way. SetLine loads the brace and parenthesis depth at the start
 * of the line from level trackers. SetSource supplies the line's text. Each call to
 * ScanTokenAndProvideInfoAboutIt then returns one token, filling in its type, color and completion
 * triggers, until it returns false. The first call lexes the whole rest of the line into a token
 * array, with doc comments split into Doxygen pieces. Context that must survive into the next line
 * travels through the ref state integer, packed by ScannerState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr.Runtime;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
	public class UcColorizerScanner : IAntlrScanner
	{
		/// <summary>
		/// Packs the colorizer flags and small counters into one 32-bit BitVector32, so the whole
		/// context can pass in and out through a single int.
		/// </summary>
		internal struct ScannerState
		{
			private System.Collections.Specialized.BitVector32 _state;

			/// <summary>
			/// Each section sits right after the one named as its predecessor. A max of 1 takes one
			/// bit, 63 takes six bits and 15 takes four bits, so the sections fill the low 26 bits.
			/// </summary>
			private static readonly System.Collections.Specialized.BitVector32.Section _inCppText = System.Collections.Specialized.BitVector32.CreateSection(1);
			private static readonly System.Collections.Specialized.BitVector32.Section _blockLevel = System.Collections.Specialized.BitVector32.CreateSection(63, _inCppText);
			private static readonly System.Collections.Specialized.BitVector32.Section _blockUserType = System.Collections.Specialized.BitVector32.CreateSection(1, _blockLevel);
			private static readonly System.Collections.Specialized.BitVector32.Section _userTypeFound = System.Collections.Specialized.BitVector32.CreateSection(1, _blockUserType);
			private static readonly System.Collections.Specialized.BitVector32.Section _inDocComment = System.Collections.Specialized.BitVector32.CreateSection(1, _userTypeFound);
			private static readonly System.Collections.Specialized.BitVector32.Section _inDefaultProperties = System.Collections.Specialized.BitVector32.CreateSection(1, _inDocComment);
			private static readonly System.Collections.Specialized.BitVector32.Section _blockCommentLevel = System.Collections.Specialized.BitVector32.CreateSection(15, _inDefaultProperties);
			private static readonly System.Collections.Specialized.BitVector32.Section _namedObjectLevel = System.Collections.Specialized.BitVector32.CreateSection(15, _blockCommentLevel);
			private static readonly System.Collections.Specialized.BitVector32.Section _beginOverride = System.Collections.Specialized.BitVector32.CreateSection(1, _namedObjectLevel);
			private static readonly System.Collections.Specialized.BitVector32.Section _inName = System.Collections.Specialized.BitVector32.CreateSection(1, _beginOverride);
			private static readonly System.Collections.Specialized.BitVector32.Section _inVarDeclaration = System.Collections.Specialized.BitVector32.CreateSection(1, _inName);
			private static readonly System.Collections.Specialized.BitVector32.Section _inFuncDeclaration = System.Collections.Specialized.BitVector32.CreateSection(1, _inVarDeclaration);
			private static readonly System.Collections.Specialized.BitVector32.Section _inStructDeclaration = System.Collections.Specialized.BitVector32.CreateSection(1, _inFuncDeclaration);
			private static readonly System.Collections.Specialized.BitVector32.Section _memberSelector = System.Collections.Specialized.BitVector32.CreateSection(1, _inStructDeclaration);
			private static readonly System.Collections.Specialized.BitVector32.Section _inLocalDeclaration = System.Collections.Specialized.BitVector32.CreateSection(1, _memberSelector);

			public ScannerState(int state)
			{
				this._state = new System.Collections.Specialized.BitVector32(state);
			}

			public int State
			{
				get
				{
					return _state.Data;
				}
				set
				{
					_state = new System.Collections.Specialized.BitVector32(value);
				}
			}

			public bool InCppText
			{
				get
				{
					return _state[_inCppText] != 0;
				}
				set
				{
					_state[_inCppText] = value ? 1 : 0;
				}
			}

			public bool InBlockComment
			{
				get
				{
					return BlockCommentLevel > 0;
				}
			}

			/// <summary>
			/// Setting the level to 0 also clears InDocComment, so the doc-comment flag only lasts
			/// while a block comment is open.
			/// </summary>
			public int BlockCommentLevel
			{
				get
				{
					return _state[_blockCommentLevel];
				}
				set
				{
					_state[_blockCommentLevel] = value;
					if (value == 0)
						InDocComment = false;
				}
			}

			public bool InDocComment
			{
				get
				{
					return _state[_inDocComment] != 0;
				}
				set
				{
					_state[_inDocComment] = value ? 1 : 0;
				}
			}

			public bool BlockUserType
			{
				get
				{
					return _state[_blockUserType] != 0;
				}
				set
				{
					_state[_blockUserType] = value ? 1 : 0;
				}
			}

			public bool MemberSelector
			{
				get
				{
					return _state[_memberSelector] != 0;
				}
				set
				{
					_state[_memberSelector] = value ? 1 : 0;
				}
			}

			public bool UserTypeFound
			{
				get
				{
					return _state[_userTypeFound] != 0;
				}
				set
				{
					_state[_userTypeFound] = value ? 1 : 0;
				}
			}

			public bool InDefaultProperties
			{
				get
				{
					return _state[_inDefaultProperties] != 0;
				}
				set
				{
					// Leaving default properties also resets the named-object nesting to 0.
					if (!value)
						NamedObjectLevel = 0;
					_state[_inDefaultProperties] = value ? 1 : 0;
				}
			}

			public int NamedObjectLevel
			{
				get
				{
					return _state[_namedObjectLevel];
				}
				set
				{
					_state[_namedObjectLevel] = value;
				}
			}

			public bool InName
			{
				get
				{
					return _state[_inName] != 0;
				}
				set
				{
					_state[_inName] = value ? 1 : 0;
				}
			}

			public bool BeginOverride
			{
				get
				{
					return _state[_beginOverride] != 0;
				}
				set
				{
					_state[_beginOverride] = value ? 1 : 0;
				}
			}

			public bool InVarDeclaration
			{
				get
				{
					return _state[_inVarDeclaration] != 0;
				}
				set
				{
					_state[_inVarDeclaration] = value ? 1 : 0;
				}
			}

			public bool InFuncDeclaration
			{
				get
				{
					return _state[_inFuncDeclaration] != 0;
				}
				set
				{
					_state[_inFuncDeclaration] = value ? 1 : 0;
				}
			}

			public bool InStructDeclaration
			{
				get
				{
					return _state[_inStructDeclaration] != 0;
				}
				set
				{
					_state[_inStructDeclaration] = value ? 1 : 0;
				}
			}

			public bool InLocalDeclaration
			{
				get
				{
					return _state[_inLocalDeclaration] != 0;
				}
				set
				{
					_state[_inLocalDeclaration] = value ? 1 : 0;
				}
			}

			/// <summary>
			/// Tells whether a one-letter identifier sits where a declaration is expected, so it is
			/// not treated as the start of an expression. Example: inside the parentheses of a
			/// function declaration (parenthesisLevel 1) with BlockUserType false, none of the
			/// branches match and the result is false.
			/// </summary>
			public bool InDeclaration(int parenthesisLevel)
			{
				if ((InVarDeclaration || InStructDeclaration))
				{
					if (BlockUserType)
						return true;
				}
				if (InFuncDeclaration)
				{
					if (parenthesisLevel == 0 || BlockUserType)
						return true;
				}
				if (InVarDeclaration && parenthesisLevel == 1)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Brace depth at the start of each line, owned by the scanner only when MustCloseTrackers
		/// is set.
		/// </summary>
		private BraceLevelTracker _braceLevelTracker;
		private BraceLevelTracker _parenthesisLevelTracker;
		private UcColorableLexer _lexer;
		/// <summary>
		/// Tokens of the rest of the current line. They are built once per SetSource and then
		/// stepped through by _currentToken.
		/// </summary>
		private IToken[] _tokens;
		private ScannerState _state;
		private int _currentToken;
		/// <summary>
		/// Last identifier or keyword seen inside a local declaration. It is recorded as a local
		/// variable at ',', ';' or ']', and delimiters clear it.
		/// </summary>
		private IToken _previousLocalIdentifier;

		/// <summary>
		/// Set by an `include directive. While set, tokens inside the parentheses are colored as
		/// strings, until the parentheses close back to level 0.
		/// </summary>
		private bool _inInclude;

		/// <summary>
		/// Each feature flag comes from the license manager. Colors default to generic identifier,
		/// comment and text colors and are replaced only when the language configuration is a
		/// UcConfiguration.
		/// </summary>
		public UcColorizerScanner(UcLanguageService language, IVsTextLines buffer)
		{
			Enabled = UnrealScriptLanguageProviderPackage.LicenseManager.TryEnableUserFeature(Feature.SyntaxHighlighting);
			SemanticsEnabled = UnrealScriptLanguageProviderPackage.LicenseManager.TryEnableUserFeature(Feature.Semantics);
			CompletionEnabled = UnrealScriptLanguageProviderPackage.LicenseManager.TryEnableUserFeature(Feature.Completion);

			this.Language = language;
			this.Buffer = buffer;
			this.UserTypeClassColor = TokenColor.Identifier;
			this.UserTypeStateColor = TokenColor.Identifier;
			this.UserTypeStructColor = TokenColor.Identifier;
			this.UserTypeEnumColor = TokenColor.Identifier;
			this.UserTypeInterfaceColor = TokenColor.Identifier;
			this.DocCommentColor = TokenColor.Comment;
			this.DocCommandColor = TokenColor.Comment;
			this.DocCommandErrorColor = TokenColor.Comment;
			this.PreprocessorColor = TokenColor.Text;
			var conf = language.Configuration as UcConfiguration;
			if (conf != null)
			{
				this.UserTypeClassColor = conf.UserTypeClassColor;
				this.UserTypeStateColor = conf.UserTypeStateColor;
				this.UserTypeStructColor = conf.UserTypeStructColor;
				this.UserTypeEnumColor = conf.UserTypeEnumColor;
				this.UserTypeInterfaceColor = conf.UserTypeInterfaceColor;
				this.DocCommentColor = conf.DocCommentColor;
				this.DocCommandColor = conf.DocCommandColor;
				this.DocCommandErrorColor = conf.DocCommandErrorColor;
				this.PreprocessorColor = conf.PreprocessorColor;
			}

			// The language site is cast to the package type, so a different site type throws here.
			ExtraSuggestive = ((UnrealScriptLanguageProviderPackage)language.Site).IntelliSenseOptions.ShowCompletionAfterTypedChar;
		}

		/// <summary>
		/// With a source, the scanner borrows its trackers and does not mark them for disposal.
		/// Without a source, it creates its own trackers over the buffer only if none exist yet.
		/// Those are disposed in CloseScanner.
		/// </summary>
		public void Initialize(UcSource source)
		{
			if (source != null)
			{
				BraceLevelTracker = source.BraceLevelTracker;
				ParenthesisLevelTracker = source.ParenthesisLevelTracker;
				CodeElementTracker = source.UpdatedElementTracker;
			}
			else if (BraceLevelTracker == null)
			{
				BraceLevelTracker = new BraceLevelTracker(Buffer, '{', '}');
				ParenthesisLevelTracker = new BraceLevelTracker(Buffer, '(', ')');
				MustCloseTrackers = true;
			}
		}

		private bool Enabled { get; set; }

		private bool SemanticsEnabled { get; set; }

		private bool CompletionEnabled { get; set; }

		private UcLanguageService Language { get; set; }

		private IVsTextLines Buffer { get; set; }

		private TokenColor DocCommandColor { get; set; }

		private TokenColor DocCommandErrorColor { get; set; }

		private TokenColor UserTypeClassColor { get; set; }

		private TokenColor UserTypeStateColor { get; set; }

		private TokenColor UserTypeStructColor { get; set; }

		private TokenColor UserTypeEnumColor { get; set; }

		private TokenColor UserTypeInterfaceColor { get; set; }

		private TokenColor DocCommentColor { get; set; }

		private TokenColor PreprocessorColor { get; set; }

		private bool ExtraSuggestive { get; set; }

		private string Source { get; set; }

		private int Offset { get; set; }

		private int Line { get; set; }

		/// <summary>
		/// Absolute brace depth at the start of the line. BlockLevel holds only the change within
		/// the line, so their sum is the current depth.
		/// </summary>
		private int BlockLevelAtStartOfLine { get; set; }

		private int BlockLevel { get; set; }

		/// <summary>
		/// Absolute parenthesis depth. SetLine seeds it from the tracker, and it is not reset
		/// between tokens.
		/// </summary>
		private int ParenthesisLevel { get; set; }

		internal BraceLevelTracker BraceLevelTracker
		{
			get { return _braceLevelTracker; }
			set { _braceLevelTracker = value; }
		}

		internal BraceLevelTracker ParenthesisLevelTracker
		{
			get { return _parenthesisLevelTracker; }
			set { _parenthesisLevelTracker = value; }
		}

		internal bool MustCloseTrackers { get; set; }

		private CodeElementTracker CodeElementTracker { get; set; }

		/// <summary>
		/// Clearing _tokens makes the next scan call re-lex from the new offset.
		/// </summary>
		public void SetSource(string source, int offset)
		{
			Source = source;
			Offset = offset;

			_lexer = null;
			_tokens = null;
			_previousLocalIdentifier = null;

			_inInclude = false;
		}

		/// <summary>
		/// Splits a doc comment into its Doxygen sub-tokens and fills the gaps with copies of the
		/// comment token, so every character stays covered. Element indices are relative to the
		/// comment text and are shifted by its start. Example: a comment at 100..119 with elements
		/// at 5..8 and 12..15 yields 100..104 (filler), 105..108, 109..111 (filler), 112..115 and
		/// 116..119 (filler). Gaps are found by comparing neighbours, so elements are expected in
		/// ascending order. With no elements the comment is returned unchanged.
		/// </summary>
		private static IEnumerable<CommonToken> Comb(CommonToken token, IEnumerable<CommonToken> elements)
		{
			var segments = elements.Select(element => new CommonToken(element) { StartIndex = element.StartIndex + token.StartIndex, StopIndex = element.StopIndex + token.StartIndex }).ToArray();
			if (segments.Length == 0)
			{
				yield return token;
				yield break;
			}

			for (int i = 0; i < segments.Length; i++)
			{
				if (i == 0 && segments[0].StartIndex > token.StartIndex)
				{
					yield return new CommonToken(token) { StopIndex = segments[0].StartIndex - 1 };
				}
				if (i > 0 && segments[i].StartIndex - segments[i - 1].StopIndex > 1)
				{
					yield return new CommonToken(token) { StartIndex = segments[i - 1].StopIndex + 1, StopIndex = segments[i].StartIndex - 1 };
				}

				yield return segments[i];
			}

			if (segments[segments.Length - 1].StopIndex < token.StopIndex)
			{
				yield return new CommonToken(token) { StartIndex = segments[segments.Length - 1].StopIndex + 1 };
			}
		}

		/// <summary>
		/// Only doc comments are expanded. Every other token passes through as it is.
		/// </summary>
		private static IEnumerable<IToken> ApplyFilters(IToken token)
		{
			if (token.Type == UcColorableLexer.DOC_COMMENT)
			{
				foreach (var element in Comb((CommonToken)token, new AntlrTokenStream(new DoxygenLexer(new Antlr.Runtime.ANTLRStringStream(token.Text))).Cast<CommonToken>()))
					yield return element;

				yield break;
			}

			yield return token;
		}

		public bool ScanTokenAndProvideInfoAboutIt(TokenInfo info, ref int state)
		{
			// Returning false here ends scanning for the line without filling info.
			if (!Enabled)
				return false;
			if (Offset >= Source.Length)
				return false;

			// Restores the flags left by the previous token or line.
			_state.State = state;

			string text = string.Empty;
			IToken token = null;

			if (_tokens == null)
			{
				// The lexer is seeded with the block-comment depth and doc-comment flag, so a
				// comment that began on an earlier line continues.
				var stream = new MutableStringStream(Offset == 0 ? Source : Source.Substring(Offset));
				_lexer = new UcColorableLexer(stream);
				_lexer.InLineScanner = true;
				_lexer.BlockCommentLevel = _state.BlockCommentLevel;
				_lexer.InDocComment = _state.InDocComment;
				AntlrTokenStream tokenStream = new AntlrTokenStream(_lexer, true);
				_tokens = tokenStream.SelectMany(ApplyFilters).ToArray();
				_currentToken = -1;
			}

			if (_tokens != null)
			{
				_currentToken++;
				if (_currentToken >= _tokens.Length)
					return false;
			}

			if (_tokens != null)
			{
				token = _tokens[_currentToken];
				// Lowercased text is used for the keyword checks and the directive match.
				text = token.Text.ToLowerInvariant();
				info.Token = token.Type;
				switch (token.Type)
				{
				case UcColorableLexer.COMMENT:
				case UcColorableLexer.LINE_COMMENT:
					info.Type = TokenType.Comment;
					info.Color = TokenColor.Comment;
					break;

				case UcColorableLexer.DOC_COMMENT:
					_state.InDocComment = true;
					info.Type = TokenType.Comment;
					info.Color = DocCommentColor;
					break;

				case DoxygenLexer.TAG:
					_state.InDocComment = true;
					info.Type = TokenType.Comment;
					info.Color = DocCommandColor;
					if (ExtraSuggestive)
						info.Trigger |= TokenTriggers.MemberSelect;
					break;

				case DoxygenLexer.TAG_PARAM_ERROR:
					_state.InDocComment = true;
					info.Type = TokenType.Comment;
					info.Color = DocCommandErrorColor;
					if (ExtraSuggestive)
						info.Trigger |= TokenTriggers.MemberSelect;
					break;

				case UcColorableLexer.WS:
					info.Type = TokenType.WhiteSpace;
					info.Color = TokenColor.Text;
					// After a leading 'override', whitespace raises MemberSelect so completion can
					// open.
					if (_state.BeginOverride)
						info.Trigger |= TokenTriggers.MemberSelect;
					break;

				case UcColorableLexer.IDENTIFIER:
					if (IsKeyword(text))
					{
						info.Type = TokenType.Keyword;
						info.Color = TokenColor.Keyword;
					}
					else
					{
						info.Type = TokenType.Identifier;
						info.Color = TokenColor.Identifier;
						if (ExtraSuggestive)
						{
							// A one-letter identifier opens completion unless it may be a
							// declaration or a class cast. For example, in "class<A", two tokens
							// back from A is 'class', so the trigger is suppressed.
							if (text.Length == 1)
							{
								bool possibleCast = _state.InDeclaration(ParenthesisLevel);
								if (!possibleCast)
								{
									if (_currentToken > 1 && _tokens[_currentToken - 2].Type == UcColorableLexer.UK_CLASS)
										possibleCast = true;
								}

								if (!possibleCast)
									info.Trigger |= TokenTriggers.MemberSelect;
							}
						}
					}

					// Remember it as the candidate local name for the next ',', ';' or ']'.
					if (_state.InLocalDeclaration)
						_previousLocalIdentifier = token;

					break;

				case UcColorableLexer.DIRECTIVE:
					// Only the `include directive turns on include mode.
					if (string.Equals(text, "`include", StringComparison.OrdinalIgnoreCase))
						_inInclude = true;
					info.Type = TokenType.Text;
					info.Color = PreprocessorColor;
					break;

				case UcColorableLexer.STRING:
					info.Type = TokenType.String;
					info.Color = TokenColor.String;
					break;

				case UcColorableLexer.SQUOTE:
					// A single quote toggles name-literal mode. Everything until the matching
					// quote is colored as a string.
					_state.InName = !_state.InName;
					info.Type = TokenType.Literal;
					info.Color = TokenColor.String;
					// Opening a name literal directly after a token colored as a user type raises
					// MemberSelect.
					if (_state.InName && _state.UserTypeFound)
						info.Trigger |= TokenTriggers.MemberSelect;
					break;

				case UcColorableLexer.BACKSLASH:
					if (_state.InName)
					{
						// Consumes the escaped token together with the backslash, so an escaped
						// quote does not end the name. The escaped token's text is appended and
						// its length is added to the offset.
						_currentToken++;
						if (_currentToken < _tokens.Length)
							text += _tokens[_currentToken].Text.ToLowerInvariant();
					}
					break;

				case UcColorableLexer.INTEGER:
				case UcColorableLexer.REAL:
					info.Type = TokenType.Literal;
					info.Color = TokenColor.Number;
					break;

				// Inside default properties '(' is a member-select point, and only when
				// ExtraSuggestive is set. Elsewhere it starts parameter help. All bracket and
				// separator cases end in the shared LT/GT case.
				case UcColorableLexer.LPAREN:
					if (_state.InDefaultProperties)
					{
						if (ExtraSuggestive)
							info.Trigger |= TokenTriggers.MemberSelect;
					}
					else
					{
						info.Trigger |= TokenTriggers.ParameterStart;
					}

					ParenthesisLevel++;
					goto case UcColorableLexer.LT;

				case UcColorableLexer.LBRACKET:
					info.Trigger |= TokenTriggers.ParameterStart;
					goto case UcColorableLexer.LT;

				case UcColorableLexer.RPAREN:
					if (!_state.InDefaultProperties)
						info.Trigger |= TokenTriggers.ParameterEnd;

					// Closing back to level 0 ends include mode and the function declaration. For
					// example, after the ')' of "function Foo(int A)", InFuncDeclaration is false.
					ParenthesisLevel--;
					if (ParenthesisLevel == 0)
					{
						_inInclude = false;
						_state.InFuncDeclaration = false;
					}
					goto case UcColorableLexer.LT;

				case UcColorableLexer.RBRACKET:
					// Records the remembered local name if one is still pending when ']' arrives.
					if (_state.InLocalDeclaration && CodeElementTracker != null && _previousLocalIdentifier != null)
						CodeElementTracker.AddLocalVariable(Line, _previousLocalIdentifier);
					info.Trigger |= TokenTriggers.ParameterEnd;
					goto case UcColorableLexer.LT;

				case UcColorableLexer.COMMA:
					// Inside default properties a comma only raises completion. In a local
					// declaration it records the name before the comma. Elsewhere it moves
					// parameter help to the next argument.
					if (_state.InDefaultProperties)
					{
						if (ExtraSuggestive)
							info.Trigger |= TokenTriggers.MemberSelect;
					}
					else if (_state.InLocalDeclaration)
					{
						if (CodeElementTracker != null && _previousLocalIdentifier != null)
							CodeElementTracker.AddLocalVariable(Line, _previousLocalIdentifier);
					}
					else
					{
						info.Trigger |= TokenTriggers.ParameterNext;
					}

					goto case UcColorableLexer.LT;

				case UcColorableLexer.LBRACE:
					BlockLevel++;
					goto case UcColorableLexer.LT;

				case UcColorableLexer.RBRACE:
					// A '}' never takes the absolute depth below 0. Reaching 0 ends the default
					// properties, C++ text and struct declaration modes.
					if (BlockLevelAtStartOfLine + BlockLevel > 0)
					{
						BlockLevel--;
						if (BlockLevelAtStartOfLine + BlockLevel == 0)
						{
							_state.InDefaultProperties = false;
							_state.InCppText = false;
							_state.InStructDeclaration = false;
						}
					}
					goto case UcColorableLexer.LT;

				case UcColorableLexer.SEMI:
					// For "local int A, B;", A is recorded at the comma and B here. The semicolon
					// then ends both declaration modes.
					if (_state.InLocalDeclaration && CodeElementTracker != null && _previousLocalIdentifier != null)
					{
						CodeElementTracker.AddLocalVariable(Line, _previousLocalIdentifier);
					}

					_state.InVarDeclaration = false;
					_state.InLocalDeclaration = false;
					goto case UcColorableLexer.LT;

				case UcColorableLexer.GT:
				case UcColorableLexer.LT:
					info.Type = TokenType.Delimiter;
					info.Color = TokenColor.Text;

					// Commas and semicolons share this case but do not match braces.
					if (token.Type != UcColorableLexer.COMMA && token.Type != UcColorableLexer.SEMI)
						info.Trigger |= TokenTriggers.MatchBraces;

					// Any delimiter ends the pending local name, so a ',' or ';' further on
					// records nothing for it.
					_previousLocalIdentifier = null;
					break;

				case UcColorableLexer.DOT:
					info.Trigger |= TokenTriggers.MemberSelect;
					goto default;

				case UcColorableLexer.UK_DELEGATE:
				case UcColorableLexer.UK_FUNCTION:
				case UcColorableLexer.UK_EVENT:
					// A function, event or delegate keyword starts a function declaration only at
					// the top level, or directly inside a struct-like body (depth 1), and only
					// with no open parentheses.
					if (BlockLevelAtStartOfLine + BlockLevel == 0 && ParenthesisLevel == 0)
						_state.InFuncDeclaration = true;
					if (BlockLevelAtStartOfLine + BlockLevel == 1 && _state.InStructDeclaration && ParenthesisLevel == 0)
						_state.InFuncDeclaration = true;
					goto default;

				case UcColorableLexer.UK_ENUM:
				case UcColorableLexer.UK_STATE:
				case UcColorableLexer.UK_STRUCT:
					// Enum, state and struct keywords all set InStructDeclaration, but only at
					// depth 0 with no open parentheses.
					if (BlockLevelAtStartOfLine + BlockLevel == 0 && ParenthesisLevel == 0)
						_state.InStructDeclaration = true;
					goto default;

				case UcColorableLexer.UK_LOCAL:
					_state.InVarDeclaration = true;
					_state.InLocalDeclaration = true;
					goto default;

				case UcColorableLexer.UK_VAR:
					// 'var' starts a variable declaration under the same depth rules as functions.
					if (BlockLevelAtStartOfLine + BlockLevel == 0 && ParenthesisLevel == 0)
						_state.InVarDeclaration = true;
					if (BlockLevelAtStartOfLine + BlockLevel == 1 && _state.InStructDeclaration && ParenthesisLevel == 0)
						_state.InVarDeclaration = true;
					goto default;

				default:
					if (IsKeyword(text))
					{
						info.Type = TokenType.Keyword;
						info.Color = TokenColor.Keyword;

						// Type keywords such as 'int' also become the pending local name; 'local'
						// itself does not.
						if (_state.InLocalDeclaration && token.Type != UcColorableLexer.UK_LOCAL)
							_previousLocalIdentifier = token;
					}
					else
					{
            // These words reach here only when IsKeyword rejected them for the current context.
            // They are shown as plain identifiers rather than operators.
            switch (text)
            {
              case "delegate":
              case "event":
              case "function":
              case "interface":
              case "private":
              case "state":
              case "static":
              case "switch":
              case "filtereditoronly":
                info.Type = TokenType.Identifier;
                info.Color = TokenColor.Text;
                break;

              default:
						    info.Type = TokenType.Operator;
						    info.Color = TokenColor.Text;
						    break;
            }
					}
					
					break;
				}
				
				// Copies the lexer's comment state back so it is stored in state for the next
				// line. The BlockCommentLevel setter clears the doc flag once the depth is 0.
				_state.InDocComment = _lexer.InDocComment;
				_state.BlockCommentLevel = _lexer.BlockCommentLevel;

				// Inside a name literal every token is string-colored, whatever was chosen above.
				if (_state.InName)
					info.Color = TokenColor.String;
				if (_inInclude)
				{
					if (ParenthesisLevel > 0 && info.Token != UcColorableLexer.RPAREN && info.Token != UcColorableLexer.LPAREN)
						info.Color = TokenColor.String;
				}

				// 'override' counts only as one of the first two tokens of the lexed text, so
				// leading whitespace is allowed. The next non-whitespace token loses MemberSelect
				// and ends override mode.
				if (token.Type == UcColorableLexer.IDENTIFIER && token.TokenIndex <= 1 && string.Equals(text, "override", StringComparison.OrdinalIgnoreCase))
				{
					_state.BeginOverride = true;
				}
				else if (_state.BeginOverride && info.Type != TokenType.WhiteSpace)
				{
					info.Trigger &= ~TokenTriggers.MemberSelect;
					_state.BeginOverride = false;
				}
			}

			// With completion off, coloring still runs but all triggers are dropped.
			if (!CompletionEnabled)
				info.Trigger = TokenTriggers.None;

			if (text.Length == 0)
				return false;

			info.StartIndex = Offset;
			if (token != null)
				Offset += ((CommonToken)_tokens[Math.Min(_currentToken, _tokens.Length - 1)]).StopIndex - ((CommonToken)token).StartIndex + 1;
			else
				Offset += text.Length;
			info.EndIndex = Offset - 1;

			if (info.Color == TokenColor.String)
			{
				// A name literal still open at the end of the line is closed, so it does not carry
				// into the next line.
				if (Offset >= Source.Length)
					_state.InName = false;
			}
			else if (SemanticsEnabled)
			{
				// After a type context, 'class' and 'name' are shown as plain text. In "var Object
				// Class;", 'Class' follows the identifier Object, so it is not colored as a
				// keyword.
				if (info.Type == TokenType.Keyword && _state.BlockUserType)
				{
					switch (info.Token)
					{
					case UcColorableLexer.UK_CLASS:
					case UcColorableLexer.UK_NAME:
						info.Type = TokenType.Identifier;
						info.Color = TokenColor.Text;
						break;
					}
				}

				if (info.Type == TokenType.Identifier && !_state.BlockUserType)
				{
					// The lookup uses the original source text, not the lowercased copy. The cache
					// is consulted only while user-type coloring is not blocked.
					var color = GetUserTypeColor(Source.Substring(info.StartIndex, (info.EndIndex - info.StartIndex) + 1));
					if (color.HasValue)
						info.Color = color.Value;
				}

				// After a '.', keywords other than default, static and const are colored as member
				// identifiers.
				if (info.Type == TokenType.Keyword && _state.MemberSelector)
				{
					switch (text.ToLowerInvariant())
					{
					case "default":
					case "static":
					case "const":
						break;

					default:
						info.Color = TokenColor.Identifier;
						break;
					}
				}

				if (info.Type == TokenType.Keyword)
				{
					switch (text.ToLowerInvariant())
					{
					case "defaultproperties":
					case "structdefaultproperties":
						_state.InDefaultProperties = true;
						break;

					case "object":
						if (_state.InDefaultProperties)
						{
							// Source holds the current line, so "Begin" anywhere before 'object'
							// on the line raises the nesting. "End" lowers it only when no "begin"
							// appears earlier on the line.
							string defaultPropertiesPrefix = Source.Substring(0, info.StartIndex);
							if (defaultPropertiesPrefix.IndexOf("begin", StringComparison.OrdinalIgnoreCase) >= 0)
								_state.NamedObjectLevel++;
							else if (defaultPropertiesPrefix.IndexOf("end", StringComparison.OrdinalIgnoreCase) >= 0)
								_state.NamedObjectLevel--;
						}
						break;

					default:
						if (Language.Keywords.ClassCppText.Contains(text.ToLowerInvariant()) || Language.Keywords.StructCppText.Contains(text.ToLowerInvariant()))
							_state.InCppText = true;
						break;
					}
				}

				// Only a '.' operator sets MemberSelector. Whitespace and comments keep it, so "A.
				// B" still counts as a member access.
				switch (info.Type)
				{
				case TokenType.Operator:
					_state.MemberSelector = text == ".";
					break;

				case TokenType.WhiteSpace:
				case TokenType.LineComment:
				case TokenType.Comment:
					break;

				default:
					_state.MemberSelector = false;
					break;
				}

				// BlockUserType stops the next identifier from being colored as a user type. In
				// "var int Foo;", 'int' sets it because a variable declaration is open, so Foo is
				// not looked up. In "var MyClass Foo;", MyClass is looked up, and then, being an
				// identifier, it blocks Foo.
				switch (info.Type)
				{
				case TokenType.Operator:
					if (text == ".")
						_state.BlockUserType = true;
					else
						_state.BlockUserType = false;
					break;

				case TokenType.Delimiter:
					if (_state.InVarDeclaration && text == ",")
						_state.BlockUserType = true;
					else
						_state.BlockUserType = false;
					break;

				case TokenType.Identifier:
					_state.BlockUserType = true;
					break;

				case TokenType.Keyword:
					switch (info.Token)
					{
					case UcColorableLexer.UK_ARRAY:
					case UcColorableLexer.UK_BOOL:
					case UcColorableLexer.UK_CLASS:
					case UcColorableLexer.UK_FLOAT:
					case UcColorableLexer.UK_INT:
					case UcColorableLexer.UK_INTERFACE:
					case UcColorableLexer.UK_NAME:
					case UcColorableLexer.UK_STRING:
						_state.BlockUserType = _state.InVarDeclaration || _state.InFuncDeclaration || (_state.InStructDeclaration && BlockLevelAtStartOfLine + BlockLevel == 0);
						break;

					case UcColorableLexer.UK_ENUM:
					case UcColorableLexer.UK_STRUCT:
						_state.BlockUserType = _state.InVarDeclaration || _state.InFuncDeclaration || (_state.InStructDeclaration && BlockLevelAtStartOfLine + BlockLevel > 0);
						break;

					case UcColorableLexer.UK_STATE:
						_state.BlockUserType = _state.InVarDeclaration || _state.InFuncDeclaration;
						break;

					case UcColorableLexer.UK_BYTE:
					case UcColorableLexer.UK_LOCAL:
					case UcColorableLexer.UK_STATIC:
					default:
						_state.BlockUserType = false;
						break;
					}
					break;

				case TokenType.WhiteSpace:
				case TokenType.LineComment:
				case TokenType.Comment:
					break;

				default:
					_state.BlockUserType = false;
					break;
				}

				switch (info.Type)
				{
				case TokenType.WhiteSpace:
				case TokenType.LineComment:
				case TokenType.Comment:
					break;

				default:
					// Remembered for the next token, so a quote right after a user type can
					// trigger completion.
					_state.UserTypeFound = IsUserTypeColor(info.Color);
					break;
				}

				// Keywords recolored as identifiers are also reported as identifiers.
				if (info.Type == TokenType.Keyword && info.Color == TokenColor.Identifier)
					info.Type = TokenType.Identifier;
			}

			// The updated flags go back to the caller for the next token or line.
			state = _state.State;
			return true;
		}

		/// <summary>
		/// With the constructor defaults all five colors equal TokenColor.Identifier, so any
		/// identifier-colored token then counts.
		/// </summary>
		private bool IsUserTypeColor(TokenColor color)
		{
			return color == UserTypeClassColor || color == UserTypeStateColor || color == UserTypeStructColor || color == UserTypeEnumColor || color == UserTypeInterfaceColor;
		}

		/// <summary>
		/// Keyword status depends on context. In C++ text only C++ keywords count. In default
		/// properties begin, end and object also count. Inside function declaration parameters or a
		/// code body (depth at least 1, at least 2 within a struct-like declaration, or any depth
		/// above 2), the listed declaration words are not keywords. For example, 'state' at depth 1
		/// inside a struct declaration stays a keyword, but at depth 1 elsewhere it does not.
		/// </summary>
		private bool IsKeyword(string text)
		{
			if (_state.InCppText)
				return Language.Keywords.AllCppKeywords.Contains(text);

			if (_state.InDefaultProperties)
			{
				switch (text.ToLowerInvariant())
				{
				case "begin":
				case "end":
				case "object":
					return true;
				}
			}

			bool parameters = _state.InFuncDeclaration && ParenthesisLevel > 0;
			bool preDeclaration = false;
			if (!parameters)
			{
				int blockLevel = BlockLevelAtStartOfLine + BlockLevel;
				if (blockLevel > 2)
				{
					preDeclaration = true;
				}
				else
				{
					int minBlockLevel = _state.InStructDeclaration ? 2 : 1;
					if (blockLevel >= minBlockLevel)
						preDeclaration = true;
				}
			}

			if (parameters || preDeclaration)
			{
				switch (text.ToLowerInvariant())
				{
				case "delegate":
				case "event":
				case "function":
				case "interface":
				case "private":
				case "state":
				case "static":
					return false;

				case "switch":
				case "filtereditoronly":
					// Switch and filtereditoronly stay keywords only in a body with no open
					// parentheses.
					return preDeclaration && ParenthesisLevel == 0;
				}
			}

			return Language.Keywords.BaseKeywords.Contains(text) || Language.Keywords.FunctionKeywords.Contains(text);
		}

		/// <summary>
		/// Returns null when no user-type color applies, which leaves the current color unchanged.
		/// Types listed in the source's drop-down with the Type glyph are matched first, by their
		/// last dotted segment and ignoring case, and get the state color.
		/// </summary>
		private TokenColor? GetUserTypeColor(string type)
		{
			UcCachedType cachedType;
			if (!_state.InCppText)
			{
				var src = (UcSource)Language.GetSource(Buffer);
				if (src != null)
				{
					var types = src.Types;
					if (((types ?? System.Linq.Enumerable.Empty<AntlrDropDownMember>()).Where(t => t.Glyph == IconImageIndex.Type).Select(t => t.Name.Split('.').LastOrDefault()).Contains(type, StringComparer.OrdinalIgnoreCase)))
						return this.UserTypeStateColor;
				}
			}

			cachedType = UcCache.ResolveType(type);
			if (!_state.InCppText && cachedType != null)
			{
				// A cached but unresolved type gets no special color.
				if (!cachedType.IsResolved)
					return null;

				if (cachedType is UcCachedEnum)
					return UserTypeEnumColor;

				if (cachedType is UcCachedStruct)
					return UserTypeStructColor;

				var cachedClass = cachedType as UcCachedClass;
				if (cachedClass != null)
					return cachedClass.IsInterface ? this.UserTypeInterfaceColor : UserTypeClassColor;

				return UserTypeClassColor;
			}
			else if (_state.InCppText)
			{
				if (cachedType is UcCachedEnum)
				{
					if (!cachedType.IsResolved)
						return null;
					return UserTypeEnumColor;
				}

				// In C++ text a name such as "FVector" is looked up again as "Vector". Only enums
				// are matched under the unchopped name.
				type = type.Substring(1); // chop off prefix; it isn't valid in C++
				cachedType = UcCache.ResolveType(type);
				if (cachedType != null && cachedType.IsResolved)
				{
					if (cachedType is UcCachedEnum)
						return UserTypeEnumColor;

					if (cachedType is UcCachedStruct)
						return UserTypeStructColor;

					var cachedClass = cachedType as UcCachedClass;
					if (cachedClass != null)
						return cachedClass.IsInterface ? this.UserTypeInterfaceColor : UserTypeClassColor;

					return UserTypeClassColor;
				}
			}

			return null;
		}

		// IAntlrScanner methods //

		void IAntlrScanner.SetLine(int line)
		{
			// Trackers are created on first use if Initialize was not given a source.
			if (BraceLevelTracker == null)
				Initialize(null);

			Line = line;
			// BlockLevel counts only the changes within this line, so it restarts at 0.
			BlockLevel = 0;
			BlockLevelAtStartOfLine = BraceLevelTracker.GetBraceLevelAtStartOfLine(line);
			ParenthesisLevel = ParenthesisLevelTracker.GetBraceLevelAtStartOfLine(line);

			// Locals recorded on this line are dropped so a rescan does not add them twice.
			if (CodeElementTracker != null)
				CodeElementTracker.RemoveLocalVariablesOnLine(line);
		}

		void IAntlrScanner.CloseScanner()
		{
			// Only trackers that the scanner created itself are disposed. Trackers borrowed from a
			// source are left alone.
			if (MustCloseTrackers)
			{
				Disposable.TryDisposeObject(ref _braceLevelTracker);
				Disposable.TryDisposeObject(ref _parenthesisLevelTracker);
			}
		}
	}
}
