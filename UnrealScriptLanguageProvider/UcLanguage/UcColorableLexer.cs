using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Antlr.Runtime;
using Antlr.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
	[CLSCompliant(false)]
	[GeneratedCode("ANTLR", "3.5.0.2")]
	public class UcColorableLexer : Lexer
	{
		private static readonly Dictionary<string, int> _keywordIds;

		static UcColorableLexer()
		{
			_keywordIds = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
				{
					{"bool", UK_BOOL},
					{"byte", UK_BYTE},
					{"int", UK_INT},
					{"float", UK_FLOAT},
					{"string", UK_STRING},
					{"name", UK_NAME},
					{"array", UK_ARRAY},

					{"true", UK_TRUE},
					{"false", UK_FALSE},

					{"class", UK_CLASS},
					{"interface", UK_INTERFACE},
					{"extends", UK_EXTENDS},
					{"within", UK_WITHIN},
					{"native", UK_NATIVE},
					{"private", UK_PRIVATE},
					{"coerce", UK_COERCE},
					{"const", UK_CONST},
					{"enum", UK_ENUM},
					{"var", UK_VAR},
					{"struct", UK_STRUCT},
					{"function", UK_FUNCTION},
					{"event", UK_EVENT},
					{"delegate", UK_DELEGATE},
					{"local", UK_LOCAL},
					{"goto", UK_GOTO},
					{"if", UK_IF},
					{"else", UK_ELSE},
					{"while", UK_WHILE},
					{"do", UK_DO},
					{"default", UK_DEFAULT},
					{"until", UK_UNTIL},
					{"for", UK_FOR},
					{"foreach", UK_FOREACH},
					{"case", UK_CASE},
					{"state", UK_STATE},
					{"static", UK_STATIC},
					{"switch", UK_SWITCH},
					{"filtereditoronly", UK_FILTEREDITORONLY},
					{"new", UK_NEW},
					{"return", UK_RETURN},
					{"dot", UK_DOT},
					{"cross", UK_CROSS},
					{"clockwisefrom", UK_CLOCKWISEFROM},
					{"none", UK_NONE},
					{"defaultproperties", UK_DEFAULTPROPERTIES},
					{"structdefaultproperties", UK_STRUCTDEFAULTPROPERTIES},
					{"ignores", UK_IGNORES},
					{"operator", UK_OPERATOR},
					{"postoperator", UK_POSTOPERATOR},
					{"preoperator", UK_PREOPERATOR},
					{"replication", UK_REPLICATION},
				};
		}

		public bool InLineScanner
		{
			get;
			set;
		}

		internal int ScannerState { get; set; }

		private bool SupportsDotDotOperator
		{
			get;
			set;
		}

		public override string[] TokenNames
		{
			get { return UcGrammarParser.tokenNames; }
		}

		[Flags]
		public enum StateFlags
		{
			InBlockComment = 0xF,
			InDocComment = 0x10,
		}

		private bool GetFlag(int bitfield, StateFlags flag)
		{
			return (bitfield & (int)flag) == (int)flag;
		}

		private int SetFlag(int bitfield, StateFlags flag, bool value)
		{
			bitfield &= ~(int)flag;
			if (value)
			{
				bitfield |= (int)flag;
			}

			return bitfield;
		}

		private bool Blocked
		{
			get
			{
				return InBlockComment;
			}
		}

		private bool InBlockComment
		{
			get
			{
				return BlockCommentLevel > 0;
			}
		}

		internal int BlockCommentLevel
		{
			get
			{
				return (ScannerState & (int)StateFlags.InBlockComment);
			}

			set
			{
				ScannerState &= ~(int)StateFlags.InBlockComment;
				if (value > 0)
				{
					ScannerState |= (value & (int)StateFlags.InBlockComment);
				}
			}
		}

		internal bool InDocComment
		{
			get
			{
				return GetFlag(ScannerState, StateFlags.InDocComment);
			}

			set
			{
				ScannerState = SetFlag(ScannerState, StateFlags.InDocComment, value);
			}
		}

		public override IToken NextToken()
		{
			while (true)
			{
				if (input.LA(1) == CharStreamConstants.EndOfFile)
					return base.NextToken();

				state.token = null;
				state.channel = TokenChannels.Default;
				state.tokenStartCharIndex = input.Index;
				state.tokenStartCharPositionInLine = input.CharPositionInLine;
				state.tokenStartLine = input.Line;
				state.text = null;
				try
				{
					if (InBlockComment)
					{
						mCONTINUE_COMMENT();
						if (state.token == null)
							Emit();

						if (InDocComment)
							state.token.Type = UcColorableLexer.DOC_COMMENT;
						else
							state.token.Type = UcColorableLexer.COMMENT;

						return state.token;
					}

					IToken ret = base.NextToken();

					if (ret.Type == UcColorableLexer.IDENTIFIER)
					{
						int id;
						if (_keywordIds.TryGetValue(ret.Text, out id))
							ret.Type = id;
					}
					else if (ret.Type == UcColorableLexer.DOT && SupportsDotDotOperator && input.LA(1) == '.')
					{
						// recognize .. as an atomic token
						ret.StopIndex++;
						input.Consume();
					}

					return ret;
				}
				catch (NoViableAltException nvae)
				{
					ReportError(nvae);
					Recover(nvae);
				}
				catch (RecognitionException re)
				{
					ReportError(re);
					continue;
				}
			}
		}

		public static List<CommonToken> Tokenize(string text)
		{
			UcColorableLexer lexer = new UcColorableLexer(new MutableStringStream(text, 0, true, null));
			CommonTokenStream tokStream = new CommonTokenStream(lexer);
			return new List<CommonToken>(tokStream.GetTokens().Cast<CommonToken>());
		}

		private DFA27 dfa27;

		public UcColorableLexer() 
		{
			OnCreated();
		}

		public UcColorableLexer(ICharStream input)
			: this(input, new RecognizerSharedState())
		{
		}

		public UcColorableLexer(ICharStream input, RecognizerSharedState state)
			: base(input, state)
		{
			OnCreated();
		}

		public override string GrammarFileName
		{
			get { return "UcLanguage\\UcColorableLexer.g3"; }
		}

		private void OnCreated()
		{
			// Without the package (a file lexed outside Visual Studio) the advanced option keeps its
			// default, off.
			UnrealScriptLanguageProviderPackage package = UnrealScriptLanguageProviderPackage.Instance;
			SupportsDotDotOperator = package != null && package.AdvancedOptions.SupportsDotDotOperator;
		}

		// $ANTLR start "LSHIFTEQ"
		[GrammarRule("LSHIFTEQ")]
		private void mLSHIFTEQ()
		{
			try
			{
				int _type = LSHIFTEQ;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:80:10: ( '<<=' )
				// UcColorableLexer.g3:80:14: '<<='
				{
					Match("<<="); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "LSHIFTEQ"

		// $ANTLR start "RSHIFTEQ"
		[GrammarRule("RSHIFTEQ")]
		private void mRSHIFTEQ()
		{
			try
			{
				int _type = RSHIFTEQ;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:81:10: ( '>>=' )
				// UcColorableLexer.g3:81:14: '>>='
				{
					Match(">>="); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "RSHIFTEQ"

		// $ANTLR start "DCARET"
		[GrammarRule("DCARET")]
		private void mDCARET()
		{
			try
			{
				int _type = DCARET;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:82:7: ( '^^' )
				// UcColorableLexer.g3:82:11: '^^'
				{
					Match("^^"); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "DCARET"

		// $ANTLR start "POWER"
		[GrammarRule("POWER")]
		private void mPOWER()
		{
			try
			{
				int _type = POWER;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:83:7: ( '**' )
				// UcColorableLexer.g3:83:11: '**'
				{
					Match("**"); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "POWER"

		// $ANTLR start "OREQ"
		[GrammarRule("OREQ")]
		private void mOREQ()
		{
			try
			{
				int _type = OREQ;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:84:7: ( '|=' )
				// UcColorableLexer.g3:84:11: '|='
				{
					Match("|="); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "OREQ"

		// $ANTLR start "PLUSEQ"
		[GrammarRule("PLUSEQ")]
		private void mPLUSEQ()
		{
			try
			{
				int _type = PLUSEQ;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:85:8: ( '+=' )
				// UcColorableLexer.g3:85:12: '+='
				{
					Match("+="); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "PLUSEQ"

		// $ANTLR start "MINUSEQ"
		[GrammarRule("MINUSEQ")]
		private void mMINUSEQ()
		{
			try
			{
				int _type = MINUSEQ;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:86:9: ( '-=' )
				// UcColorableLexer.g3:86:13: '-='
				{
					Match("-="); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "MINUSEQ"

		// $ANTLR start "TIMESEQ"
		[GrammarRule("TIMESEQ")]
		private void mTIMESEQ()
		{
			try
			{
				int _type = TIMESEQ;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:87:9: ( '*=' )
				// UcColorableLexer.g3:87:13: '*='
				{
					Match("*="); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "TIMESEQ"

		// $ANTLR start "DIVEQ"
		[GrammarRule("DIVEQ")]
		private void mDIVEQ()
		{
			try
			{
				int _type = DIVEQ;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:88:7: ( '/=' )
				// UcColorableLexer.g3:88:11: '/='
				{
					Match("/="); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "DIVEQ"

		// $ANTLR start "MODEQ"
		[GrammarRule("MODEQ")]
		private void mMODEQ()
		{
			try
			{
				int _type = MODEQ;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:89:7: ( '%=' )
				// UcColorableLexer.g3:89:11: '%='
				{
					Match("%="); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "MODEQ"

		// $ANTLR start "ANDEQ"
		[GrammarRule("ANDEQ")]
		private void mANDEQ()
		{
			try
			{
				int _type = ANDEQ;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:90:7: ( '&=' )
				// UcColorableLexer.g3:90:11: '&='
				{
					Match("&="); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "ANDEQ"

		// $ANTLR start "XOREQ"
		[GrammarRule("XOREQ")]
		private void mXOREQ()
		{
			try
			{
				int _type = XOREQ;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:91:7: ( '^=' )
				// UcColorableLexer.g3:91:11: '^='
				{
					Match("^="); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "XOREQ"

		// $ANTLR start "CATEQ"
		[GrammarRule("CATEQ")]
		private void mCATEQ()
		{
			try
			{
				int _type = CATEQ;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:92:7: ( '$=' )
				// UcColorableLexer.g3:92:11: '$='
				{
					Match("$="); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "CATEQ"

		// $ANTLR start "CAT2EQ"
		[GrammarRule("CAT2EQ")]
		private void mCAT2EQ()
		{
			try
			{
				int _type = CAT2EQ;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:93:8: ( '@=' )
				// UcColorableLexer.g3:93:12: '@='
				{
					Match("@="); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "CAT2EQ"

		// $ANTLR start "TIMES"
		[GrammarRule("TIMES")]
		private void mTIMES()
		{
			try
			{
				int _type = TIMES;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:94:7: ( '*' )
				// UcColorableLexer.g3:94:11: '*'
				{
					Match('*'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "TIMES"

		// $ANTLR start "DIVIDE"
		[GrammarRule("DIVIDE")]
		private void mDIVIDE()
		{
			try
			{
				int _type = DIVIDE;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:95:8: ( '/' )
				// UcColorableLexer.g3:95:12: '/'
				{
					Match('/'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "DIVIDE"

		// $ANTLR start "MOD"
		[GrammarRule("MOD")]
		private void mMOD()
		{
			try
			{
				int _type = MOD;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:96:5: ( '%' )
				// UcColorableLexer.g3:96:9: '%'
				{
					Match('%'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "MOD"

		// $ANTLR start "INC"
		[GrammarRule("INC")]
		private void mINC()
		{
			try
			{
				int _type = INC;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:97:5: ( '++' )
				// UcColorableLexer.g3:97:9: '++'
				{
					Match("++"); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "INC"

		// $ANTLR start "DEC"
		[GrammarRule("DEC")]
		private void mDEC()
		{
			try
			{
				int _type = DEC;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:98:5: ( '--' )
				// UcColorableLexer.g3:98:9: '--'
				{
					Match("--"); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "DEC"

		// $ANTLR start "PLUS"
		[GrammarRule("PLUS")]
		private void mPLUS()
		{
			try
			{
				int _type = PLUS;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:99:6: ( '+' )
				// UcColorableLexer.g3:99:10: '+'
				{
					Match('+'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "PLUS"

		// $ANTLR start "MINUS"
		[GrammarRule("MINUS")]
		private void mMINUS()
		{
			try
			{
				int _type = MINUS;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:100:7: ( '-' )
				// UcColorableLexer.g3:100:11: '-'
				{
					Match('-'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "MINUS"

		// $ANTLR start "RRSHIFT"
		[GrammarRule("RRSHIFT")]
		private void mRRSHIFT()
		{
			try
			{
				int _type = RRSHIFT;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:101:9: ( '>>>' )
				// UcColorableLexer.g3:101:13: '>>>'
				{
					Match(">>>"); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "RRSHIFT"

		// $ANTLR start "LSHIFT"
		[GrammarRule("LSHIFT")]
		private void mLSHIFT()
		{
			try
			{
				int _type = LSHIFT;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:102:8: ( '<<' )
				// UcColorableLexer.g3:102:12: '<<'
				{
					Match("<<"); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "LSHIFT"

		// $ANTLR start "RSHIFT"
		[GrammarRule("RSHIFT")]
		private void mRSHIFT()
		{
			try
			{
				int _type = RSHIFT;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:103:8: ( '>>' )
				// UcColorableLexer.g3:103:12: '>>'
				{
					Match(">>"); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "RSHIFT"

		// $ANTLR start "GE"
		[GrammarRule("GE")]
		private void mGE()
		{
			try
			{
				int _type = GE;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:104:4: ( '>=' )
				// UcColorableLexer.g3:104:8: '>='
				{
					Match(">="); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "GE"

		// $ANTLR start "LE"
		[GrammarRule("LE")]
		private void mLE()
		{
			try
			{
				int _type = LE;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:105:4: ( '<=' )
				// UcColorableLexer.g3:105:8: '<='
				{
					Match("<="); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "LE"

		// $ANTLR start "LT"
		[GrammarRule("LT")]
		private void mLT()
		{
			try
			{
				int _type = LT;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:106:4: ( '<' )
				// UcColorableLexer.g3:106:8: '<'
				{
					Match('<'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "LT"

		// $ANTLR start "GT"
		[GrammarRule("GT")]
		private void mGT()
		{
			try
			{
				int _type = GT;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:107:4: ( '>' )
				// UcColorableLexer.g3:107:8: '>'
				{
					Match('>'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "GT"

		// $ANTLR start "OR"
		[GrammarRule("OR")]
		private void mOR()
		{
			try
			{
				int _type = OR;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:108:4: ( '||' )
				// UcColorableLexer.g3:108:8: '||'
				{
					Match("||"); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "OR"

		// $ANTLR start "AND"
		[GrammarRule("AND")]
		private void mAND()
		{
			try
			{
				int _type = AND;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:109:5: ( '&&' )
				// UcColorableLexer.g3:109:9: '&&'
				{
					Match("&&"); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "AND"

		// $ANTLR start "BITOR"
		[GrammarRule("BITOR")]
		private void mBITOR()
		{
			try
			{
				int _type = BITOR;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:110:7: ( '|' )
				// UcColorableLexer.g3:110:11: '|'
				{
					Match('|'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "BITOR"

		// $ANTLR start "BITAND"
		[GrammarRule("BITAND")]
		private void mBITAND()
		{
			try
			{
				int _type = BITAND;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:111:8: ( '&' )
				// UcColorableLexer.g3:111:12: '&'
				{
					Match('&'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "BITAND"

		// $ANTLR start "BITXOR"
		[GrammarRule("BITXOR")]
		private void mBITXOR()
		{
			try
			{
				int _type = BITXOR;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:112:8: ( '^' )
				// UcColorableLexer.g3:112:12: '^'
				{
					Match('^'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "BITXOR"

		// $ANTLR start "EQEQ"
		[GrammarRule("EQEQ")]
		private void mEQEQ()
		{
			try
			{
				int _type = EQEQ;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:113:6: ( '==' )
				// UcColorableLexer.g3:113:10: '=='
				{
					Match("=="); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "EQEQ"

		// $ANTLR start "APPROXEQ"
		[GrammarRule("APPROXEQ")]
		private void mAPPROXEQ()
		{
			try
			{
				int _type = APPROXEQ;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:114:9: ( '~=' )
				// UcColorableLexer.g3:114:13: '~='
				{
					Match("~="); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "APPROXEQ"

		// $ANTLR start "NEQ"
		[GrammarRule("NEQ")]
		private void mNEQ()
		{
			try
			{
				int _type = NEQ;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:115:5: ( '!=' )
				// UcColorableLexer.g3:115:9: '!='
				{
					Match("!="); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "NEQ"

		// $ANTLR start "EQ"
		[GrammarRule("EQ")]
		private void mEQ()
		{
			try
			{
				int _type = EQ;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:116:4: ( '=' )
				// UcColorableLexer.g3:116:8: '='
				{
					Match('='); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "EQ"

		// $ANTLR start "NOT"
		[GrammarRule("NOT")]
		private void mNOT()
		{
			try
			{
				int _type = NOT;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:117:5: ( '!' )
				// UcColorableLexer.g3:117:9: '!'
				{
					Match('!'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "NOT"

		// $ANTLR start "COMMA"
		[GrammarRule("COMMA")]
		private void mCOMMA()
		{
			try
			{
				int _type = COMMA;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:119:7: ( ',' )
				// UcColorableLexer.g3:119:11: ','
				{
					Match(','); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "COMMA"

		// $ANTLR start "DOT"
		[GrammarRule("DOT")]
		private void mDOT()
		{
			try
			{
				int _type = DOT;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:120:5: ( '.' )
				// UcColorableLexer.g3:120:9: '.'
				{
					Match('.'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "DOT"

		// $ANTLR start "TILDE"
		[GrammarRule("TILDE")]
		private void mTILDE()
		{
			try
			{
				int _type = TILDE;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:121:7: ( '~' )
				// UcColorableLexer.g3:121:11: '~'
				{
					Match('~'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "TILDE"

		// $ANTLR start "DOLLAR"
		[GrammarRule("DOLLAR")]
		private void mDOLLAR()
		{
			try
			{
				int _type = DOLLAR;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:122:7: ( '$' )
				// UcColorableLexer.g3:122:11: '$'
				{
					Match('$'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "DOLLAR"

		// $ANTLR start "ATSIGN"
		[GrammarRule("ATSIGN")]
		private void mATSIGN()
		{
			try
			{
				int _type = ATSIGN;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:123:8: ( '@' )
				// UcColorableLexer.g3:123:12: '@'
				{
					Match('@'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "ATSIGN"

		// $ANTLR start "LPAREN"
		[GrammarRule("LPAREN")]
		private void mLPAREN()
		{
			try
			{
				int _type = LPAREN;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:124:8: ( '(' )
				// UcColorableLexer.g3:124:12: '('
				{
					Match('('); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "LPAREN"

		// $ANTLR start "RPAREN"
		[GrammarRule("RPAREN")]
		private void mRPAREN()
		{
			try
			{
				int _type = RPAREN;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:125:8: ( ')' )
				// UcColorableLexer.g3:125:12: ')'
				{
					Match(')'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "RPAREN"

		// $ANTLR start "LBRACE"
		[GrammarRule("LBRACE")]
		private void mLBRACE()
		{
			try
			{
				int _type = LBRACE;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:126:8: ( '{' )
				// UcColorableLexer.g3:126:12: '{'
				{
					Match('{'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "LBRACE"

		// $ANTLR start "RBRACE"
		[GrammarRule("RBRACE")]
		private void mRBRACE()
		{
			try
			{
				int _type = RBRACE;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:127:8: ( '}' )
				// UcColorableLexer.g3:127:12: '}'
				{
					Match('}'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "RBRACE"

		// $ANTLR start "LBRACKET"
		[GrammarRule("LBRACKET")]
		private void mLBRACKET()
		{
			try
			{
				int _type = LBRACKET;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:128:10: ( '[' )
				// UcColorableLexer.g3:128:14: '['
				{
					Match('['); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "LBRACKET"

		// $ANTLR start "RBRACKET"
		[GrammarRule("RBRACKET")]
		private void mRBRACKET()
		{
			try
			{
				int _type = RBRACKET;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:129:10: ( ']' )
				// UcColorableLexer.g3:129:14: ']'
				{
					Match(']'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "RBRACKET"

		// $ANTLR start "SEMI"
		[GrammarRule("SEMI")]
		private void mSEMI()
		{
			try
			{
				int _type = SEMI;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:131:8: ( ';' )
				// UcColorableLexer.g3:131:12: ';'
				{
					Match(';'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "SEMI"

		// $ANTLR start "COLON"
		[GrammarRule("COLON")]
		private void mCOLON()
		{
			try
			{
				int _type = COLON;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:133:9: ( ':' )
				// UcColorableLexer.g3:133:13: ':'
				{
					Match(':'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "COLON"

		// $ANTLR start "QUES"
		[GrammarRule("QUES")]
		private void mQUES()
		{
			try
			{
				int _type = QUES;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:135:8: ( '?' )
				// UcColorableLexer.g3:135:12: '?'
				{
					Match('?'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "QUES"

		// $ANTLR start "USCORE"
		[GrammarRule("USCORE")]
		private void mUSCORE()
		{
			try
			{
				int _type = USCORE;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:136:9: ( '_' )
				// UcColorableLexer.g3:136:13: '_'
				{
					Match('_'); if (state.failed) return;
				}

				state.type = _type;
				state.channel = _channel;
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "USCORE"

		// $ANTLR start "IDENTIFIER"
		[GrammarRule("IDENTIFIER")]
		protected void mIDENTIFIER()
		{
			try
			{
				int _type = IDENTIFIER;
				int _channel = DefaultTokenChannel;
				// ( 'A'..'Z' | '_' | 'a'..'z' ) ( '0'..'9' | 'A'..'Z' | '_' | 'a'..'z' )*
				{
					if ((input.LA(1) >= 'A' && input.LA(1) <= 'Z') || input.LA(1) == '_' || (input.LA(1) >= 'a' && input.LA(1) <= 'z'))
					{
						input.Consume();
						state.failed = false;
					}
					else
					{
						if (state.backtracking > 0) { state.failed = true; return; }
						MismatchedSetException mse = new MismatchedSetException(null, input);
						this.Recover(mse);
						throw mse;
					}

					while (true)
					{
						int alt1 = 2;
						try
						{
							int LA1_0 = input.LA(1);

							if (((LA1_0 >= '0' && LA1_0 <= '9') || (LA1_0 >= 'A' && LA1_0 <= 'Z') || LA1_0 == '_' || (LA1_0 >= 'a' && LA1_0 <= 'z')))
							{
								alt1 = 1;
							}

						}
						finally
						{
						}

						if (alt1 != 1)
							break;

						input.Consume();
						state.failed = false;
					}

					state.type = _type;
					state.channel = _channel;
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "IDENTIFIER"

		// $ANTLR start "DIRECTIVE"
		[GrammarRule("DIRECTIVE")]
		private void mDIRECTIVE()
		{
			try
			{
				int _type = DIRECTIVE;
				int _channel = DefaultTokenChannel;
				// '`' ( '{' IDENTIFIER '}' | IDENTIFIER )?
				{
					Match('`'); if (state.failed) return;
					int alt2 = 3;
					try
					{
						int LA2_0 = input.LA(1);

						if ((LA2_0 == '{'))
						{
							alt2 = 1;
						}
						else if (((LA2_0 >= 'A' && LA2_0 <= 'Z') || LA2_0 == '_' || (LA2_0 >= 'a' && LA2_0 <= 'z')))
						{
							alt2 = 2;
						}

					}
					finally
					{
					}

					switch (alt2)
					{
					case 1 :
						{
							mLBRACE(); if (state.failed) return;
							mIDENTIFIER(); if (state.failed) return;
							mRBRACE(); if (state.failed) return;
						}
						break;
					case 2 :
						{
							mIDENTIFIER(); if (state.failed) return;
						}
						break;
					}

					state.type = _type;
					state.channel = _channel;
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "DIRECTIVE"

		// $ANTLR start "CPP_DIRECTIVE"
		[GrammarRule("CPP_DIRECTIVE")]
		private void mCPP_DIRECTIVE()
		{
			try
			{
				int _type = CPP_DIRECTIVE;
				int _channel = DefaultTokenChannel;
				// '#' ( 'a'..'z' )+
				{
					Match('#'); if (state.failed) return;
					int cnt3 = 0;
					while (true)
					{
						int alt3 = 2;
						try
						{
							int LA3_0 = input.LA(1);

							if (((LA3_0 >= 'a' && LA3_0 <= 'z')))
							{
								alt3 = 1;
							}

						}
						finally
						{
						}

						if (alt3 == 1)
						{
							input.Consume();
							state.failed = false;
						}
						else
						{
							if (cnt3 >= 1)
								break;

							if (state.backtracking > 0) { state.failed = true; return; }
							EarlyExitException eee3 = new EarlyExitException(3, input);
							throw eee3;
						}

						cnt3++;
					}

					state.type = _type;
					state.channel = _channel;
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "CPP_DIRECTIVE"

		// $ANTLR start "INCLUDE_PATH"
		[GrammarRule("INCLUDE_PATH")]
		private void mINCLUDE_PATH()
		{
			try
			{
				// IDENTIFIER ( ( '.' | '/' | '\\' ) IDENTIFIER )*
				{
					mIDENTIFIER(); if (state.failed) return;
					while (true)
					{
						int alt4 = 2;
						try
						{
							int LA4_0 = input.LA(1);

							if (((LA4_0 >= '.' && LA4_0 <= '/') || LA4_0 == '\\'))
							{
								alt4 = 1;
							}

						}
						finally
						{
						}

						if (alt4 != 1)
							break;

						input.Consume();
						state.failed = false;
						mIDENTIFIER(); if (state.failed) return;
					}
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "INCLUDE_PATH"

		// $ANTLR start "STRING"
		[GrammarRule("STRING")]
		private void mSTRING()
		{
			try
			{
				int _type = STRING;
				int _channel = DefaultTokenChannel;
				// '\"' ( '\\' . | ~ ( '\"' | '\\' ) )* '\"'
				{
					Match('\"'); if (state.failed) return;
					while (true)
					{
						int alt5 = 3;
						try
						{
							int LA5_0 = input.LA(1);

							if ((LA5_0 == '\\'))
							{
								alt5 = 1;
							}
							else if (((LA5_0 >= 0 && LA5_0 <= '!') || (LA5_0 >= '#' && LA5_0 <= '[') || (LA5_0 >= ']' && LA5_0 <= 65535)))
							{
								alt5 = 2;
							}

						}
						finally
						{
						}

						if (alt5 == 1)
						{
							Match('\\'); if (state.failed) return;
							MatchAny(); if (state.failed) return;
						}
						else if (alt5 == 2)
						{
							input.Consume();
							state.failed = false;
						}
						else
						{
							break;
						}
					}

					Match('\"'); if (state.failed) return;
					state.type = _type;
					state.channel = _channel;
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "STRING"

		// $ANTLR start "DIGIT"
		[GrammarRule("DIGIT")]
		private void mDIGIT()
		{
			try
			{
				// '0'..'9'
				{
					if ((input.LA(1) >= '0' && input.LA(1) <= '9'))
					{
						input.Consume();
						state.failed = false;
					}
					else
					{
						if (state.backtracking > 0) { state.failed = true; return; }
						MismatchedSetException mse = new MismatchedSetException(null, input);
						this.Recover(mse);
						throw mse;
					}

				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "DIGIT"

		// $ANTLR start "HEXDIGIT"
		[GrammarRule("HEXDIGIT")]
		private void mHEXDIGIT()
		{
			try
			{
				// '0'..'9' | 'A'..'F' | 'a'..'f'
				{
					if ((input.LA(1) >= '0' && input.LA(1) <= '9') || (input.LA(1) >= 'A' && input.LA(1) <= 'F') || (input.LA(1) >= 'a' && input.LA(1) <= 'f'))
					{
						input.Consume();
						state.failed = false;
					}
					else
					{
						if (state.backtracking > 0) { state.failed = true; return; }
						MismatchedSetException mse = new MismatchedSetException(null, input);
						this.Recover(mse);
						throw mse;
					}

				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "HEXDIGIT"

		// $ANTLR start "EXPONENT_PART"
		[GrammarRule("EXPONENT_PART")]
		private void mEXPONENT_PART()
		{
			try
			{
				// 'e' ( SIGN )? DIGIT_SEQUENCE | 'E' ( SIGN )? DIGIT_SEQUENCE
				int alt8 = 2;
				try
				{
					int LA8_0 = input.LA(1);

					if ((LA8_0 == 'e'))
					{
						alt8 = 1;
					}
					else if ((LA8_0 == 'E'))
					{
						alt8 = 2;
					}

					else
					{
						if (state.backtracking > 0) { state.failed = true; return; }
						NoViableAltException nvae;
						nvae = new NoViableAltException("", 8, 0, input, 1);
						throw nvae;
					}

				}
				finally
				{
				}

				switch (alt8)
				{
				case 1 :
					{
						Match('e'); if (state.failed) return;
						int alt7 = 2;
						try
						{
							int LA7_0 = input.LA(1);

							if ((LA7_0 == '+' || LA7_0 == '-'))
							{
								alt7 = 1;
							}
						}
						finally
						{
						}

						switch (alt7)
						{
						case 1 :
							{
								input.Consume();
								state.failed = false;
							}
							break;

						}

						mDIGIT_SEQUENCE(); if (state.failed) return;
					}
					break;
				case 2 :
					{
						Match('E'); if (state.failed) return;
						int alt9 = 2;
						try
						{
							int LA9_0 = input.LA(1);

							if ((LA9_0 == '+' || LA9_0 == '-'))
							{
								alt9 = 1;
							}
						}
						finally
						{
						}

						switch (alt9)
						{
						case 1 :
							{
								input.Consume();
								state.failed = false;
							}
							break;

						}

						mDIGIT_SEQUENCE(); if (state.failed) return;
					}
					break;
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "EXPONENT_PART"

		// $ANTLR start "SIGN"
		[GrammarRule("SIGN")]
		private void mSIGN()
		{
			try
			{
				// '-' | '+'
				{
					if (input.LA(1) == '+' || input.LA(1) == '-')
					{
						input.Consume();
						state.failed = false;
					}
					else
					{
						if (state.backtracking > 0) { state.failed = true; return; }
						MismatchedSetException mse = new MismatchedSetException(null, input);
						this.Recover(mse);
						throw mse;
					}

				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "SIGN"

		// $ANTLR start "DIGIT_SEQUENCE"
		[GrammarRule("DIGIT_SEQUENCE")]
		private void mDIGIT_SEQUENCE()
		{
			try
			{
				// ( DIGIT )+
				{
					int cnt10 = 0;
					while (true)
					{
						int alt10 = 2;
						try
						{
							int LA10_0 = input.LA(1);

							if (((LA10_0 >= '0' && LA10_0 <= '9')))
							{
								alt10 = 1;
							}

						}
						finally
						{
						}

						if (alt10 == 1)
						{
							input.Consume();
							state.failed = false;
						}
						else
						{
							if (cnt10 >= 1)
								break;

							if (state.backtracking > 0) { state.failed = true; return; }
							EarlyExitException eee10 = new EarlyExitException(9, input);
							throw eee10;
						}

						cnt10++;
					}
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "DIGIT_SEQUENCE"

		// $ANTLR start "FLOATING_SUFFIX"
		[GrammarRule("FLOATING_SUFFIX")]
		private void mFLOATING_SUFFIX()
		{
			try
			{
				// 'f' | 'F'
				{
					if (input.LA(1) == 'F' || input.LA(1) == 'f')
					{
						input.Consume();
						state.failed = false;
					}
					else
					{
						if (state.backtracking > 0) { state.failed = true; return; }
						MismatchedSetException mse = new MismatchedSetException(null, input);
						this.Recover(mse);
						throw mse;
					}

				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "FLOATING_SUFFIX"

		// $ANTLR start "REAL"
		[GrammarRule("REAL")]
		private void mREAL()
		{
			try
			{
				// UcColorableLexer.g3:518:6: ()
				// UcColorableLexer.g3:518:8:
				{
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "REAL"

		// $ANTLR start "INTEGER"
		[GrammarRule("INTEGER")]
		private void mINTEGER()
		{
			try
			{
				// UcColorableLexer.g3:524:9: ()
				// UcColorableLexer.g3:524:11:
				{
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "INTEGER"

		// $ANTLR start "NUMBER"
		[GrammarRule("NUMBER")]
		private void mNUMBER()
		{
			try
			{
				int _type = NUMBER;
				int _channel = DefaultTokenChannel;
				// ( '0x' ( HEXDIGIT )+ | DIGIT_SEQUENCE ( '.' ( DIGIT_SEQUENCE )? ( EXPONENT_PART )? ( FLOATING_SUFFIX )? | EXPONENT_PART ( FLOATING_SUFFIX )? | FLOATING_SUFFIX )? | '.' DIGIT_SEQUENCE ( EXPONENT_PART )? ( FLOATING_SUFFIX )? )
				{
					int alt17 = 3;
					try
					{
						int LA17_0 = input.LA(1);

						if ((LA17_0 == '0'))
						{
							int LA17_1 = input.LA(2);

							if ((LA17_1 == 'x'))
							{
								alt17 = 1;
							}
							else
							{
								alt17 = 2;
							}
						}
						else if (((LA17_0 >= '1' && LA17_0 <= '9')))
						{
							alt17 = 2;
						}
						else if ((LA17_0 == '.'))
						{
							alt17 = 3;
						}

						else
						{
							if (state.backtracking > 0) { state.failed = true; return; }
							NoViableAltException nvae;
							nvae = new NoViableAltException("", 18, 0, input, 1);
							throw nvae;
						}

					}
					finally
					{
					}

					switch (alt17)
					{
					case 1 :
						// '0x' ( HEXDIGIT )+
						{
							Match("0x"); if (state.failed) return;
							int cnt12 = 0;
							while (true)
							{
								int alt12 = 2;
								try
								{
									int LA12_0 = input.LA(1);

									if (((LA12_0 >= '0' && LA12_0 <= '9') || (LA12_0 >= 'A' && LA12_0 <= 'F') || (LA12_0 >= 'a' && LA12_0 <= 'f')))
									{
										alt12 = 1;
									}

								}
								finally
								{
								}

								if (alt12 == 1)
								{
									input.Consume();
									state.failed = false;
								}
								else
								{
									if (cnt12 >= 1)
										break;

									if (state.backtracking > 0) { state.failed = true; return; }
									EarlyExitException eee12 = new EarlyExitException(10, input);
									throw eee12;
								}

								cnt12++;
							}

							if (state.backtracking == 0) _type = INTEGER;
						}
						break;
					case 2 :
						// DIGIT_SEQUENCE ( '.' ( DIGIT_SEQUENCE )? ( EXPONENT_PART )? ( FLOATING_SUFFIX )? | EXPONENT_PART ( FLOATING_SUFFIX )? | FLOATING_SUFFIX )?
						{
							mDIGIT_SEQUENCE(); if (state.failed) return;
							if (state.backtracking == 0) _type = INTEGER;
							int alt16 = 4;
							try
							{
								int LA16_0 = input.LA(1);

								if ((LA16_0 == '.'))
								{
									alt16 = 1;
								}
								else if ((LA16_0 == 'E' || LA16_0 == 'e'))
								{
									alt16 = 2;
								}
								else if ((LA16_0 == 'F' || LA16_0 == 'f'))
								{
									alt16 = 3;
								}

							}
							finally
							{
							}

							switch (alt16)
							{
							case 1 :
								{
									Match('.'); if (state.failed) return;
									int alt13 = 2;
									try
									{
										int LA13_0 = input.LA(1);

										if (((LA13_0 >= '0' && LA13_0 <= '9')))
										{
											alt13 = 1;
										}
									}
									finally
									{
									}

									switch (alt13)
									{
									case 1 :
										{
											mDIGIT_SEQUENCE(); if (state.failed) return;
										}
										break;

									}

									int alt14 = 2;
									try
									{
										int LA14_0 = input.LA(1);

										if ((LA14_0 == 'E' || LA14_0 == 'e'))
										{
											alt14 = 1;
										}
									}
									finally
									{
									}

									switch (alt14)
									{
									case 1 :
										{
											mEXPONENT_PART(); if (state.failed) return;
										}
										break;

									}

									int alt15 = 2;
									try
									{
										int LA15_0 = input.LA(1);

										if ((LA15_0 == 'F' || LA15_0 == 'f'))
										{
											alt15 = 1;
										}
									}
									finally
									{
									}

									switch (alt15)
									{
									case 1 :
										{
											input.Consume();
											state.failed = false;
										}
										break;

									}

									if (state.backtracking == 0) _type = REAL;
								}
								break;
							case 2 :
								{
									mEXPONENT_PART(); if (state.failed) return;
									int alt18 = 2;
									try
									{
										int LA18_0 = input.LA(1);

										if ((LA18_0 == 'F' || LA18_0 == 'f'))
										{
											alt18 = 1;
										}
									}
									finally
									{
									}

									switch (alt18)
									{
									case 1 :
										{
											input.Consume();
											state.failed = false;
										}
										break;

									}

									if (state.backtracking == 0) _type = REAL;
								}
								break;
							case 3 :
								{
									mFLOATING_SUFFIX(); if (state.failed) return;
									if (state.backtracking == 0) _type = REAL;
								}
								break;
							}

						}
						break;
					case 3 :
						// '.' DIGIT_SEQUENCE ( EXPONENT_PART )? ( FLOATING_SUFFIX )?
						{
							Match('.'); if (state.failed) return;
							mDIGIT_SEQUENCE(); if (state.failed) return;
							int alt19 = 2;
							try
							{
								int LA19_0 = input.LA(1);

								if ((LA19_0 == 'E' || LA19_0 == 'e'))
								{
									alt19 = 1;
								}
							}
							finally
							{
							}

							switch (alt19)
							{
							case 1 :
								{
									mEXPONENT_PART(); if (state.failed) return;
								}
								break;

							}

							int alt20 = 2;
							try
							{
								int LA20_0 = input.LA(1);

								if ((LA20_0 == 'F' || LA20_0 == 'f'))
								{
									alt20 = 1;
								}
							}
							finally
							{
							}

							switch (alt20)
							{
							case 1 :
								{
									input.Consume();
									state.failed = false;
								}
								break;

							}

							if (state.backtracking == 0) _type = REAL;
						}
						break;
					}

					state.type = _type;
					state.channel = _channel;
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "NUMBER"

		// $ANTLR start "NEWLINE"
		[GrammarRule("NEWLINE")]
		private void mNEWLINE()
		{
			try
			{
				int _type = NEWLINE;
				int _channel = DefaultTokenChannel;
				// ( '\\r' )? '\\n'
				{
					int alt21 = 2;
					try
					{
						int LA21_0 = input.LA(1);

						if ((LA21_0 == '\r'))
						{
							alt21 = 1;
						}
					}
					finally
					{
					}

					switch (alt21)
					{
					case 1 :
						{
							Match('\r'); if (state.failed) return;
						}
						break;

					}

					Match('\n'); if (state.failed) return;
					state.type = _type;
					state.channel = _channel;
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "NEWLINE"

		// $ANTLR start "WS"
		[GrammarRule("WS")]
		private void mWS()
		{
			try
			{
				int _type = WS;
				int _channel = DefaultTokenChannel;
				// ( LINE_CONTINUATION | ' ' | '\\t' | '\\f' )+
				{
					int cnt22 = 0;
					while (true)
					{
						int alt22 = 5;
						try
						{
							int LA22_0 = input.LA(1);

							if ((LA22_0 == '\\'))
							{
								alt22 = 1;
							}
							else if ((LA22_0 == ' '))
							{
								alt22 = 2;
							}
							else if ((LA22_0 == '\t'))
							{
								alt22 = 3;
							}
							else if ((LA22_0 == '\f'))
							{
								alt22 = 4;
							}

						}
						finally
						{
						}

						if (alt22 == 5)
						{
							if (cnt22 >= 1)
								break;

							if (state.backtracking > 0) { state.failed = true; return; }
							EarlyExitException eee22 = new EarlyExitException(20, input);
							throw eee22;
						}

						switch (alt22)
						{
						case 1 :
							{
								mLINE_CONTINUATION(); if (state.failed) return;
							}
							break;
						case 2 :
							{
								Match(' '); if (state.failed) return;
							}
							break;
						case 3 :
							{
								Match('\t'); if (state.failed) return;
							}
							break;
						case 4 :
							{
								Match('\f'); if (state.failed) return;
							}
							break;
						}

						cnt22++;
					}

					state.type = _type;
					state.channel = _channel;
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "WS"

		// $ANTLR start "LINE_CONTINUATION"
		[GrammarRule("LINE_CONTINUATION")]
		private void mLINE_CONTINUATION()
		{
			try
			{
				// '\\\\' ( '\\r' )? '\\n'
				{
					Match('\\'); if (state.failed) return;
					int alt23 = 2;
					try
					{
						int LA23_0 = input.LA(1);

						if ((LA23_0 == '\r'))
						{
							alt23 = 1;
						}
					}
					finally
					{
					}

					switch (alt23)
					{
					case 1 :
						{
							Match('\r'); if (state.failed) return;
						}
						break;

					}

					Match('\n'); if (state.failed) return;
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "LINE_CONTINUATION"

		// $ANTLR start "COMMENT"
		[GrammarRule("COMMENT")]
		private void mCOMMENT()
		{
			try
			{
				int _type = COMMENT;
				int _channel = DefaultTokenChannel;
				// '/*' CONTINUE_COMMENT
				{
					Match("/*"); if (state.failed) return;
					if (state.backtracking == 0)
					{
						BlockCommentLevel++;
						if (BlockCommentLevel == 1)
						{
							InDocComment = input.LA(1) == '*';
							if (InDocComment)
							{
								_type = DOC_COMMENT;
							}

							_channel = Hidden;
						}
					}

					mCONTINUE_COMMENT(); if (state.failed) return;
					state.type = _type;
					state.channel = _channel;
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "COMMENT"

		// $ANTLR start "CONTINUE_COMMENT"
		[GrammarRule("CONTINUE_COMMENT")]
		private void mCONTINUE_COMMENT()
		{
			try
			{
				// ( ~ ( '*' | '/' ) | ( '/' ~ '*' ) => '/' | ( '*' ~ '/' ) => '*' | COMMENT )* ( '*/' )?
				{
					while (true)
					{
						int alt27 = 5;
						try
						{
							int LA27_0 = input.LA(1);

							if ((LA27_0 == '*'))
							{
								int LA27_1 = input.LA(2);

								if ((LA27_1 == '/'))
								{
									if (EvaluatePredicate(synpred2_UcColorableLexer_fragment))
									{
										alt27 = 3;
									}
								}
								else
								{
									alt27 = 3;
								}
							}
							else if (((LA27_0 >= 0 && LA27_0 <= ')') || (LA27_0 >= '+' && LA27_0 <= '.') || (LA27_0 >= '0' && LA27_0 <= 65535)))
							{
								alt27 = 1;
							}
							else if ((LA27_0 == '/'))
							{
								int LA27_2 = input.LA(2);

								if ((LA27_2 == '*') && !EvaluatePredicate(synpred1_UcColorableLexer_fragment))
								{
									alt27 = 4;
								}
								else
								{
									alt27 = 2;
								}
							}

						}
						finally
						{
						}

						if (alt27 == 5)
							break;

						switch (alt27)
						{
						case 1 :
							{
								input.Consume();
								state.failed = false;
							}
							break;
						case 2 :
							{
								Match('/'); if (state.failed) return;
							}
							break;
						case 3 :
							{
								Match('*'); if (state.failed) return;
							}
							break;
						case 4 :
							{
								mCOMMENT(); if (state.failed) return;
							}
							break;
						}
					}

					int alt29 = 2;
					try
					{
						int LA29_0 = input.LA(1);

						if ((LA29_0 == '*'))
						{
							alt29 = 1;
						}
					}
					finally
					{
					}

					switch (alt29)
					{
					case 1 :
						{
							Match("*/"); if (state.failed) return;
							if (state.backtracking == 0)
							{
								BlockCommentLevel--;
							}

						}
						break;

					}

				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "CONTINUE_COMMENT"

		// $ANTLR start "LINE_COMMENT"
		[GrammarRule("LINE_COMMENT")]
		private void mLINE_COMMENT()
		{
			try
			{
				int _type = LINE_COMMENT;
				int _channel = DefaultTokenChannel;
				// '//' (~ ( '\\n' | '\\r' ) )* ( '\\r' )? ( '\\n' )?
				{
					Match("//"); if (state.failed) return;
					while (true)
					{
						int alt30 = 2;
						try
						{
							int LA30_0 = input.LA(1);

							if (((LA30_0 >= 0 && LA30_0 <= '\t') || (LA30_0 >= '\u000B' && LA30_0 <= '\f') || (LA30_0 >= '\u000E' && LA30_0 <= 65535)))
							{
								alt30 = 1;
							}

						}
						finally
						{
						}

						if (alt30 != 1)
							break;

						input.Consume();
						state.failed = false;
					}

					int alt31 = 2;
					try
					{
						int LA31_0 = input.LA(1);

						if ((LA31_0 == '\r'))
						{
							alt31 = 1;
						}
					}
					finally
					{
					}

					switch (alt31)
					{
					case 1 :
						{
							Match('\r'); if (state.failed) return;
						}
						break;

					}

					int alt32 = 2;
					try
					{
						int LA32_0 = input.LA(1);

						if ((LA32_0 == '\n'))
						{
							alt32 = 1;
						}
					}
					finally
					{
					}

					switch (alt32)
					{
					case 1 :
						{
							Match('\n'); if (state.failed) return;
						}
						break;

					}

					state.type = _type;
					state.channel = _channel;
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "LINE_COMMENT"

		// $ANTLR start "SQUOTE"
		[GrammarRule("SQUOTE")]
		private void mSQUOTE()
		{
			try
			{
				int _type = SQUOTE;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:568:8: ( '\\'' )
				// UcColorableLexer.g3:568:12: '\\''
				{
					Match('\''); if (state.failed) return;
					state.type = _type;
					state.channel = _channel;
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "SQUOTE"

		// $ANTLR start "BACKSLASH"
		[GrammarRule("BACKSLASH")]
		private void mBACKSLASH()
		{
			try
			{
				int _type = BACKSLASH;
				int _channel = DefaultTokenChannel;
				// '\\\\'
				{
					Match('\\'); if (state.failed) return;
					state.type = _type;
					state.channel = _channel;
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "BACKSLASH"

		// $ANTLR start "ANYCHAR"
		[GrammarRule("ANYCHAR")]
		private void mANYCHAR()
		{
			try
			{
				int _type = ANYCHAR;
				int _channel = DefaultTokenChannel;
				// UcColorableLexer.g3:571:8: ( . )
				// UcColorableLexer.g3:571:12: .
				{
					MatchAny(); if (state.failed) return;
					state.type = _type;
					state.channel = _channel;
				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end "ANYCHAR"

		public override void mTokens()
		{
			// UcColorableLexer.g3:1:8: ( LSHIFTEQ | RSHIFTEQ | DCARET | POWER | OREQ | PLUSEQ | MINUSEQ | TIMESEQ | DIVEQ | MODEQ | ANDEQ | XOREQ | CATEQ | CAT2EQ | TIMES | DIVIDE | MOD | INC | DEC | PLUS | MINUS | RRSHIFT | LSHIFT | RSHIFT | GE | LE | LT | GT | OR | AND | BITOR | BITAND | BITXOR | EQEQ | APPROXEQ | NEQ | EQ | NOT | COMMA | DOT | TILDE | DOLLAR | ATSIGN | LPAREN | RPAREN | LBRACE | RBRACE | LBRACKET | RBRACKET | SEMI | COLON | QUES | USCORE | IDENTIFIER | DIRECTIVE | CPP_DIRECTIVE | STRING | NUMBER | NEWLINE | WS | COMMENT | LINE_COMMENT | SQUOTE | BACKSLASH | ANYCHAR )
			int alt27 = 65;
			try
			{
				alt27 = dfa27.Predict(input);
			}
			catch (NoViableAltException) { throw; }
			finally
			{
			}

			switch (alt27)
			{
			case 1 :
				// UcColorableLexer.g3:1:10: LSHIFTEQ
				{
					mLSHIFTEQ(); if (state.failed) return;
				}
				break;
			case 2 :
				// UcColorableLexer.g3:1:19: RSHIFTEQ
				{
					mRSHIFTEQ(); if (state.failed) return;
				}
				break;
			case 3 :
				// UcColorableLexer.g3:1:28: DCARET
				{
					mDCARET(); if (state.failed) return;
				}
				break;
			case 4 :
				// UcColorableLexer.g3:1:35: POWER
				{
					mPOWER(); if (state.failed) return;
				}
				break;
			case 5 :
				// UcColorableLexer.g3:1:41: OREQ
				{
					mOREQ(); if (state.failed) return;
				}
				break;
			case 6 :
				// UcColorableLexer.g3:1:46: PLUSEQ
				{
					mPLUSEQ(); if (state.failed) return;
				}
				break;
			case 7 :
				// UcColorableLexer.g3:1:53: MINUSEQ
				{
					mMINUSEQ(); if (state.failed) return;
				}
				break;
			case 8 :
				// UcColorableLexer.g3:1:61: TIMESEQ
				{
					mTIMESEQ(); if (state.failed) return;
				}
				break;
			case 9 :
				// UcColorableLexer.g3:1:69: DIVEQ
				{
					mDIVEQ(); if (state.failed) return;
				}
				break;
			case 10 :
				// UcColorableLexer.g3:1:75: MODEQ
				{
					mMODEQ(); if (state.failed) return;
				}
				break;
			case 11 :
				// UcColorableLexer.g3:1:81: ANDEQ
				{
					mANDEQ(); if (state.failed) return;
				}
				break;
			case 12 :
				// UcColorableLexer.g3:1:87: XOREQ
				{
					mXOREQ(); if (state.failed) return;
				}
				break;
			case 13 :
				// UcColorableLexer.g3:1:93: CATEQ
				{
					mCATEQ(); if (state.failed) return;
				}
				break;
			case 14 :
				// UcColorableLexer.g3:1:99: CAT2EQ
				{
					mCAT2EQ(); if (state.failed) return;
				}
				break;
			case 15 :
				// UcColorableLexer.g3:1:106: TIMES
				{
					mTIMES(); if (state.failed) return;
				}
				break;
			case 16 :
				// UcColorableLexer.g3:1:112: DIVIDE
				{
					mDIVIDE(); if (state.failed) return;
				}
				break;
			case 17 :
				// UcColorableLexer.g3:1:119: MOD
				{
					mMOD(); if (state.failed) return;
				}
				break;
			case 18 :
				// UcColorableLexer.g3:1:123: INC
				{
					mINC(); if (state.failed) return;
				}
				break;
			case 19 :
				// UcColorableLexer.g3:1:127: DEC
				{
					mDEC(); if (state.failed) return;
				}
				break;
			case 20 :
				// UcColorableLexer.g3:1:131: PLUS
				{
					mPLUS(); if (state.failed) return;
				}
				break;
			case 21 :
				// UcColorableLexer.g3:1:136: MINUS
				{
					mMINUS(); if (state.failed) return;
				}
				break;
			case 22 :
				// UcColorableLexer.g3:1:142: RRSHIFT
				{
					mRRSHIFT(); if (state.failed) return;
				}
				break;
			case 23 :
				// UcColorableLexer.g3:1:150: LSHIFT
				{
					mLSHIFT(); if (state.failed) return;
				}
				break;
			case 24 :
				// UcColorableLexer.g3:1:157: RSHIFT
				{
					mRSHIFT(); if (state.failed) return;
				}
				break;
			case 25 :
				// UcColorableLexer.g3:1:164: GE
				{
					mGE(); if (state.failed) return;
				}
				break;
			case 26 :
				// UcColorableLexer.g3:1:167: LE
				{
					mLE(); if (state.failed) return;
				}
				break;
			case 27 :
				// UcColorableLexer.g3:1:170: LT
				{
					mLT(); if (state.failed) return;
				}
				break;
			case 28 :
				// UcColorableLexer.g3:1:173: GT
				{
					mGT(); if (state.failed) return;
				}
				break;
			case 29 :
				// UcColorableLexer.g3:1:176: OR
				{
					mOR(); if (state.failed) return;
				}
				break;
			case 30 :
				// UcColorableLexer.g3:1:179: AND
				{
					mAND(); if (state.failed) return;
				}
				break;
			case 31 :
				// UcColorableLexer.g3:1:183: BITOR
				{
					mBITOR(); if (state.failed) return;
				}
				break;
			case 32 :
				// UcColorableLexer.g3:1:189: BITAND
				{
					mBITAND(); if (state.failed) return;
				}
				break;
			case 33 :
				// UcColorableLexer.g3:1:196: BITXOR
				{
					mBITXOR(); if (state.failed) return;
				}
				break;
			case 34 :
				// UcColorableLexer.g3:1:203: EQEQ
				{
					mEQEQ(); if (state.failed) return;
				}
				break;
			case 35 :
				// UcColorableLexer.g3:1:208: APPROXEQ
				{
					mAPPROXEQ(); if (state.failed) return;
				}
				break;
			case 36 :
				// UcColorableLexer.g3:1:217: NEQ
				{
					mNEQ(); if (state.failed) return;
				}
				break;
			case 37 :
				// UcColorableLexer.g3:1:221: EQ
				{
					mEQ(); if (state.failed) return;
				}
				break;
			case 38 :
				// UcColorableLexer.g3:1:224: NOT
				{
					mNOT(); if (state.failed) return;
				}
				break;
			case 39 :
				// UcColorableLexer.g3:1:228: COMMA
				{
					mCOMMA(); if (state.failed) return;
				}
				break;
			case 40 :
				// UcColorableLexer.g3:1:234: DOT
				{
					mDOT(); if (state.failed) return;
				}
				break;
			case 41 :
				// UcColorableLexer.g3:1:238: TILDE
				{
					mTILDE(); if (state.failed) return;
				}
				break;
			case 42 :
				// UcColorableLexer.g3:1:244: DOLLAR
				{
					mDOLLAR(); if (state.failed) return;
				}
				break;
			case 43 :
				// UcColorableLexer.g3:1:251: ATSIGN
				{
					mATSIGN(); if (state.failed) return;
				}
				break;
			case 44 :
				// UcColorableLexer.g3:1:258: LPAREN
				{
					mLPAREN(); if (state.failed) return;
				}
				break;
			case 45 :
				// UcColorableLexer.g3:1:265: RPAREN
				{
					mRPAREN(); if (state.failed) return;
				}
				break;
			case 46 :
				// UcColorableLexer.g3:1:272: LBRACE
				{
					mLBRACE(); if (state.failed) return;
				}
				break;
			case 47 :
				// UcColorableLexer.g3:1:279: RBRACE
				{
					mRBRACE(); if (state.failed) return;
				}
				break;
			case 48 :
				// UcColorableLexer.g3:1:286: LBRACKET
				{
					mLBRACKET(); if (state.failed) return;
				}
				break;
			case 49 :
				// UcColorableLexer.g3:1:295: RBRACKET
				{
					mRBRACKET(); if (state.failed) return;
				}
				break;
			case 50 :
				// UcColorableLexer.g3:1:304: SEMI
				{
					mSEMI(); if (state.failed) return;
				}
				break;
			case 51 :
				// UcColorableLexer.g3:1:309: COLON
				{
					mCOLON(); if (state.failed) return;
				}
				break;
			case 52 :
				// UcColorableLexer.g3:1:315: QUES
				{
					mQUES(); if (state.failed) return;
				}
				break;
			case 53 :
				// UcColorableLexer.g3:1:320: USCORE
				{
					mUSCORE(); if (state.failed) return;
				}
				break;
			case 54 :
				// UcColorableLexer.g3:1:327: IDENTIFIER
				{
					mIDENTIFIER(); if (state.failed) return;
				}
				break;
			case 55 :
				// UcColorableLexer.g3:1:338: DIRECTIVE
				{
					mDIRECTIVE(); if (state.failed) return;
				}
				break;
			case 56 :
				// UcColorableLexer.g3:1:348: CPP_DIRECTIVE
				{
					mCPP_DIRECTIVE(); if (state.failed) return;
				}
				break;
			case 57 :
				// UcColorableLexer.g3:1:362: STRING
				{
					mSTRING(); if (state.failed) return;
				}
				break;
			case 58 :
				// UcColorableLexer.g3:1:369: NUMBER
				{
					mNUMBER(); if (state.failed) return;
				}
				break;
			case 59 :
				// UcColorableLexer.g3:1:376: NEWLINE
				{
					mNEWLINE(); if (state.failed) return;
				}
				break;
			case 60 :
				// UcColorableLexer.g3:1:384: WS
				{
					mWS(); if (state.failed) return;
				}
				break;
			case 61 :
				// UcColorableLexer.g3:1:387: COMMENT
				{
					mCOMMENT(); if (state.failed) return;
				}
				break;
			case 62 :
				// UcColorableLexer.g3:1:395: LINE_COMMENT
				{
					mLINE_COMMENT(); if (state.failed) return;
				}
				break;
			case 63 :
				// UcColorableLexer.g3:1:408: SQUOTE
				{
					mSQUOTE(); if (state.failed) return;
				}
				break;
			case 64 :
				// UcColorableLexer.g3:1:415: BACKSLASH
				{
					mBACKSLASH(); if (state.failed) return;
				}
				break;
			case 65 :
				// UcColorableLexer.g3:1:425: ANYCHAR
				{
					mANYCHAR(); if (state.failed) return;
				}
				break;

			}
		}

		// $ANTLR start synpred1_UcColorableLexer
		private void synpred1_UcColorableLexer_fragment()
		{
			try
			{
				// '/' ~ '*'
				{
					Match('/'); if (state.failed) return;
					if ((input.LA(1) >= 0 && input.LA(1) <= ')') || (input.LA(1) >= '+' && input.LA(1) <= 65535))
					{
						input.Consume();
						state.failed = false;
					}
					else
					{
						if (state.backtracking > 0) { state.failed = true; return; }
						MismatchedSetException mse = new MismatchedSetException(null, input);
						this.Recover(mse);
						throw mse;
					}

				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end synpred1_UcColorableLexer

		// $ANTLR start synpred2_UcColorableLexer
		private void synpred2_UcColorableLexer_fragment()
		{
			try
			{
				// '*' ~ '/'
				{
					Match('*'); if (state.failed) return;
					if ((input.LA(1) >= 0 && input.LA(1) <= '.') || (input.LA(1) >= '0' && input.LA(1) <= 65535))
					{
						input.Consume();
						state.failed = false;
					}
					else
					{
						if (state.backtracking > 0) { state.failed = true; return; }
						MismatchedSetException mse = new MismatchedSetException(null, input);
						this.Recover(mse);
						throw mse;
					}

				}
			}
			finally
			{
				// do for sure before leaving
			}
		}
		// $ANTLR end synpred2_UcColorableLexer

		// Predicates

		private bool EvaluatePredicate(System.Action fragment)
		{
			bool success = false;
			state.backtracking++;
			try
			{
				{
					int start = input.Mark();
					try
					{
						fragment(); // can never throw exception
					}
					catch (RecognitionException re)
					{
						Console.Error.WriteLine("impossible: " + re);
					}
					success = !state.failed;
					input.Rewind(start);
				}
			}
			finally
			{
			}
			state.backtracking--;
			state.failed = false;
			return success;
		}

		#region DFA
		protected override void InitDFAs()
		{
			base.InitDFAs();
			dfa27 = new DFA27(this, SpecialStateTransition27);
		}

		private int SpecialStateTransition27(DFA dfa, int s, IIntStream _input)
		{
			IIntStream stream = _input;
			int _s = s;
			s = -1;
			int LA27_0 = stream.LA(1);
			switch (_s)
			{
			case 0:
				if (LA27_0 == '<') { s = 1; }
				else if (LA27_0 == '>') { s = 2; }
				else if (LA27_0 == '^') { s = 3; }
				else if (LA27_0 == '*') { s = 4; }
				else if (LA27_0 == '|') { s = 5; }
				else if (LA27_0 == '+') { s = 6; }
				else if (LA27_0 == '-') { s = 7; }
				else if (LA27_0 == '/') { s = 8; }
				else if (LA27_0 == '%') { s = 9; }
				else if (LA27_0 == '&') { s = 10; }
				else if (LA27_0 == '$') { s = 11; }
				else if (LA27_0 == '@') { s = 12; }
				else if (LA27_0 == '=') { s = 13; }
				else if (LA27_0 == '~') { s = 14; }
				else if (LA27_0 == '!') { s = 15; }
				else if (LA27_0 == ',') { s = 16; }
				else if (LA27_0 == '.') { s = 17; }
				else if (LA27_0 == '(') { s = 18; }
				else if (LA27_0 == ')') { s = 19; }
				else if (LA27_0 == '{') { s = 20; }
				else if (LA27_0 == '}') { s = 21; }
				else if (LA27_0 == '[') { s = 22; }
				else if (LA27_0 == ']') { s = 23; }
				else if (LA27_0 == ';') { s = 24; }
				else if (LA27_0 == ':') { s = 25; }
				else if (LA27_0 == '?') { s = 26; }
				else if (LA27_0 == '_') { s = 27; }
				else if ((LA27_0 >= 'A' && LA27_0 <= 'Z') || (LA27_0 >= 'a' && LA27_0 <= 'z')) { s = 28; }
				else if (LA27_0 == '`') { s = 29; }
				else if (LA27_0 == '#') { s = 30; }
				else if (LA27_0 == '\"') { s = 31; }
				else if (LA27_0 == '0') { s = 32; }
				else if (LA27_0 >= '1' && LA27_0 <= '9') { s = 33; }
				else if (LA27_0 == '\r') { s = 34; }
				else if (LA27_0 == '\n') { s = 35; }
				else if (LA27_0 == '\\') { s = 36; }
				else if (LA27_0 == ' ') { s = 37; }
				else if (LA27_0 == '\t') { s = 38; }
				else if (LA27_0 == '\f') { s = 39; }
				else if (LA27_0 == '\'') { s = 40; }
				else if ((LA27_0 >= 0 && LA27_0 <= '\b') || LA27_0 == '\u000B' || (LA27_0 >= '\u000E' && LA27_0 <= '\u001F') || (LA27_0 >= '\u007F' && LA27_0 <= 65535)) { s = 41; }
				break;

			case 1:
				if (LA27_0 >= 0 && LA27_0 <= 65535) { s = 98; }
				else { s = 41; }
				break;
			}

			if (s >= 0)
				return s;

			if (state.backtracking > 0) { state.failed = true; return -1; }
			NoViableAltException nvae = new NoViableAltException(dfa.Description, 27, _s, stream);
			dfa.Error(nvae);
			throw nvae;
		}

		private class DFA27 : DFA
		{
			public DFA27(BaseRecognizer recognizer, SpecialStateTransitionHandler specialStateTransition)
				: base(specialStateTransition)
			{
				this.recognizer = recognizer;
				this.decisionNumber = 27;
				this.eot = DFA27_eot;
				this.eof = DFA27_eof;
				this.min = DFA27_min;
				this.max = DFA27_max;
				this.accept = DFA27_accept;
				this.special = DFA27_special;
				this.transition = DFA27_transition;
			}

			public override string Description
			{
				get { return "1:1: Tokens : ( LSHIFTEQ | RSHIFTEQ | DCARET | POWER | OREQ | PLUSEQ | MINUSEQ | TIMESEQ | DIVEQ | MODEQ | ANDEQ | XOREQ | CATEQ | CAT2EQ | TIMES | DIVIDE | MOD | INC | DEC | PLUS | MINUS | RRSHIFT | LSHIFT | RSHIFT | GE | LE | LT | GT | OR | AND | BITOR | BITAND | BITXOR | EQEQ | APPROXEQ | NEQ | EQ | NOT | COMMA | DOT | TILDE | DOLLAR | ATSIGN | LPAREN | RPAREN | LBRACE | RBRACE | LBRACKET | RBRACKET | SEMI | COLON | QUES | USCORE | IDENTIFIER | DIRECTIVE | CPP_DIRECTIVE | STRING | NUMBER | NEWLINE | WS | COMMENT | LINE_COMMENT | SQUOTE | BACKSLASH | ANYCHAR );"; }
			}

			public override void Error(NoViableAltException nvae)
			{
			}

			/// <summary>
			/// The transition tables of this decision are lost, so the token is predicted by hand:
			/// the start state of the special transition classes the first character (states 1-41),
			/// and the next one or two characters pick the longest token that starts with it.
			/// </summary>
			public override int Predict(IIntStream input)
			{
				int mark = input.Mark();
				try
				{
					int c2 = input.LA(2);
					int c3 = input.LA(3);
					switch (SpecialStateTransition(this, 0, input))
					{
					case 1: return c2 == '<' ? (c3 == '=' ? 1 : 23) : c2 == '=' ? 26 : 27;
					case 2: return c2 == '>' ? (c3 == '=' ? 2 : c3 == '>' ? 22 : 24) : c2 == '=' ? 25 : 28;
					case 3: return c2 == '^' ? 3 : c2 == '=' ? 12 : 33;
					case 4: return c2 == '*' ? 4 : c2 == '=' ? 8 : 15;
					case 5: return c2 == '=' ? 5 : c2 == '|' ? 29 : 31;
					case 6: return c2 == '=' ? 6 : c2 == '+' ? 18 : 20;
					case 7: return c2 == '=' ? 7 : c2 == '-' ? 19 : 21;
					case 8: return c2 == '=' ? 9 : c2 == '*' ? 61 : c2 == '/' ? 62 : 16;
					case 9: return c2 == '=' ? 10 : 17;
					case 10: return c2 == '=' ? 11 : c2 == '&' ? 30 : 32;
					case 11: return c2 == '=' ? 13 : 42;
					case 12: return c2 == '=' ? 14 : 43;
					case 13: return c2 == '=' ? 34 : 37;
					case 14: return c2 == '=' ? 35 : 41;
					case 15: return c2 == '=' ? 36 : 38;
					case 16: return 39;
					case 17: return c2 >= '0' && c2 <= '9' ? 58 : 40;
					case 18: return 44;
					case 19: return 45;
					case 20: return 46;
					case 21: return 47;
					case 22: return 48;
					case 23: return 49;
					case 24: return 50;
					case 25: return 51;
					case 26: return 52;
					case 27: return (c2 >= '0' && c2 <= '9') || (c2 >= 'A' && c2 <= 'Z') || c2 == '_' || (c2 >= 'a' && c2 <= 'z') ? 54 : 53;
					case 28: return 54;
					case 29: return 55;
					case 30: return c2 >= 'a' && c2 <= 'z' ? 56 : 65;
					case 31: return 57;
					case 32:
					case 33: return 58;
					case 34: return c2 == '\n' ? 59 : 65;
					case 35: return 59;
					case 36: return c2 == '\n' || (c2 == '\r' && c3 == '\n') ? 60 : 64;
					case 37:
					case 38:
					case 39: return 60;
					case 40: return 63;
					default: return 65;
					}
				}
				finally
				{
					input.Rewind(mark);
				}
			}

			private const string DFA27_eotS =
				"\x6d\uffff";

			private const string DFA27_eofS =
				"\x6c\uffff";

			private const string DFA27_minS =
				"\x1\x3d\x1\x3e\x1\x0\x1\x2a\x1\x3d\x1\x2b\x1\x2d\x1\x2a\x1\x2f\x1\x25\x2\x5e\x1\x7c\x1\x26\x1\x2f\x1\x5c\x1\x2a\x1\x25\x1\x0\x1\x0\x3\x2d\x1\x0\x8\x2e\x12\x21\x1\x40\x1\x2b\x1\x2d\x1\x3e\x1\x3c\x1\x3d\x1\x7c\x1\x26\x1\x5e\x1\x3d\x1\x7e\x1\x21\x1\x3a\x1\x2c\x1\x2e\x1\x7e\x1\x24\x1\x40\x1\x28\x1\x29\x1\x7b\x1\x7d\x1\x5b\x1\x5d\x1\x25\x1\x21\x1\x2a\x1\x2f\x1\x3c\x1\x3a\x1\x3f\x1\x5f\x1\x2d\x2\x21\x1\x9\x1\x22\x1\x28\x1\x0\x1\x22\x1\x3c\x1\x2a\x2\x0\x3\x2a\x1\x0\x2\x2f";

			private const string DFA27_maxS =
				"\x1\x3d\x3\x3e\x1\x29\x1\x2a\x1\x2b\x1\x2d\x1\x2f\x1\x3d\x1\x3d\x1\x5e\x1\x7c\x1\x26\x1\x3d\x1\x2a\x1\x5e\x1\x26\x1\x65\x1\x29\x2\x2d\x1\x83\x1\x29\x8\x32\x12\x21\x1\x40\x2\x2d\x1\x3e\x1\x3d\x1\x7c\x1\x26\x1\x3d\x5\x3d\x1\x5b\x1\x5d\x1\x25\x1\x23\x2\x2a\x2\x3d\x1\x7c\x1\xa\x1\xd\x2\x7d\x1\xffff\x3\x2a\x1\xffff\x1\x3d\x1\x5c\x1\x2a\x1\xffff\x1\x3d\x1\x2f";

			private const string DFA27_acceptS =
				"\x6d\uffff";

			private const string DFA27_specialS =
				"\x6d\uffff";

			private static readonly string[] DFA27_transitionS = {
					"",
					"\x1\x2a\x1\x2b",
					"\x1\x2e\x1\x2d",
					"",
					"",
					"",
					"",
					"",
					"",
					"\x1\x43",
					"",
					"\x1\x48",
					"\x1\x4a",
					"\x1\x4c",
					"\x1\x4e",
					"\x1\x50",
					"",
					"\xa\x54",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"\x1a\x61",
					"\x0\x62",
					"",
					"",
					"\x1\x63",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"\x1\x67",
					"",
					"",
					"\x1\x69\x1\x6a",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					"",
					""
			};

			private static readonly short[] DFA27_eot;
			private static readonly short[] DFA27_eof;
			private static readonly char[] DFA27_min;
			private static readonly char[] DFA27_max;
			private static readonly short[] DFA27_accept;
			private static readonly short[] DFA27_special;
			private static readonly short[][] DFA27_transition;

			static DFA27()
			{
				DFA27_eot = DFA.UnpackEncodedString(DFA27_eotS);
				DFA27_eof = DFA.UnpackEncodedString(DFA27_eofS);
				DFA27_min = DFA.UnpackEncodedStringToUnsignedChars(DFA27_minS);
				DFA27_max = DFA.UnpackEncodedStringToUnsignedChars(DFA27_maxS);
				DFA27_accept = DFA.UnpackEncodedString(DFA27_acceptS);
				DFA27_special = DFA.UnpackEncodedString(DFA27_specialS);
				int numStates = DFA27_transitionS.Length;
				DFA27_transition = new short[numStates][];
				for (int i=0; i < numStates; i++)
				{
					DFA27_transition[i] = DFA.UnpackEncodedString(DFA27_transitionS[i]);
				}
			}

		}
		#endregion

		#region Constants
		public const int EOF=-1;
		public const int AND=4;
		public const int ANDEQ=5;
		public const int ANYCHAR=6;
		public const int APPROXEQ=7;
		public const int AST_ARGS=8;
		public const int AST_ARRAY=9;
		public const int AST_ARRAY_ADD=10;
		public const int AST_ARRAY_SET=11;
		public const int AST_BLOCK=12;
		public const int AST_BODY=13;
		public const int AST_CALL=14;
		public const int AST_CAST=15;
		public const int AST_CLASS=16;
		public const int AST_CLASSHEADER=17;
		public const int AST_CLASSREF=18;
		public const int AST_CLASSTYPE=19;
		public const int AST_DEFAULTPROPERTIES=20;
		public const int AST_DYNARRAY=21;
		public const int AST_EMPTY=22;
		public const int AST_ENUMMEMBER=23;
		public const int AST_ENUMREF=24;
		public const int AST_EXPR=25;
		public const int AST_FINAL=26;
		public const int AST_FUNC=27;
		public const int AST_INDEX=28;
		public const int AST_LABEL=29;
		public const int AST_MEMBER=30;
		public const int AST_MEMBERS=31;
		public const int AST_MISSING=32;
		public const int AST_MOD=33;
		public const int AST_NAME=34;
		public const int AST_NAMED_OBJECT=35;
		public const int AST_OBJECTREF=36;
		public const int AST_OPERATOR=37;
		public const int AST_PARAM=38;
		public const int AST_PARAMS=39;
		public const int AST_POSTDEC=40;
		public const int AST_POSTINC=41;
		public const int AST_PREDEC=42;
		public const int AST_PREINC=43;
		public const int AST_PROPERTY=44;
		public const int AST_PROPERTYLIST=45;
		public const int AST_PROPERTY_OP=46;
		public const int AST_PROTECTED=47;
		public const int AST_QID=48;
		public const int AST_RET=49;
		public const int AST_SPECIAL=50;
		public const int AST_TERNARY=51;
		public const int AST_THEN=52;
		public const int AST_TYPE=53;
		public const int ATSIGN=54;
		public const int BACKSLASH=55;
		public const int BITAND=56;
		public const int BITOR=57;
		public const int BITXOR=58;
		public const int CAT2EQ=59;
		public const int CATEQ=60;
		public const int COLON=61;
		public const int COMMA=62;
		public const int COMMENT=63;
		public const int CPP_DIRECTIVE=64;
		public const int DCARET=65;
		public const int DEC=66;
		public const int DIGIT=67;
		public const int DIGIT_SEQUENCE=68;
		public const int DIRECTIVE=69;
		public const int DIVEQ=70;
		public const int DIVIDE=71;
		public const int DOC_COMMENT=72;
		public const int DOLLAR=73;
		public const int DOT=74;
		public const int EQ=75;
		public const int EQEQ=76;
		public const int EXPONENT_PART=77;
		public const int FLOATING_SUFFIX=78;
		public const int GE=79;
		public const int GT=80;
		public const int HEXDIGIT=81;
		public const int IDENTIFIER=82;
		public const int INC=83;
		public const int INCLUDE_PATH=84;
		public const int INTEGER=85;
		public const int LBRACE=86;
		public const int LBRACKET=87;
		public const int LE=88;
		public const int LETTER=89;
		public const int LINE_COMMENT=90;
		public const int LINE_CONTINUATION=91;
		public const int LPAREN=92;
		public const int LSHIFT=93;
		public const int LSHIFTEQ=94;
		public const int LT=95;
		public const int MINUS=96;
		public const int MINUSEQ=97;
		public const int MOD=98;
		public const int MODEQ=99;
		public const int NEQ=100;
		public const int NEWLINE=101;
		public const int NOT=102;
		public const int NUMBER=103;
		public const int OR=104;
		public const int OREQ=105;
		public const int PLUS=106;
		public const int PLUSEQ=107;
		public const int POWER=108;
		public const int QUES=109;
		public const int RBRACE=110;
		public const int RBRACKET=111;
		public const int REAL=112;
		public const int RPAREN=113;
		public const int RRSHIFT=114;
		public const int RSHIFT=115;
		public const int RSHIFTEQ=116;
		public const int SEMI=117;
		public const int SIGN=118;
		public const int SQUOTE=119;
		public const int STRING=120;
		public const int TILDE=121;
		public const int TIMES=122;
		public const int TIMESEQ=123;
		public const int UK_ARRAY=124;
		public const int UK_BOOL=125;
		public const int UK_BYTE=126;
		public const int UK_CASE=127;
		public const int UK_CLASS=128;
		public const int UK_CLOCKWISEFROM=129;
		public const int UK_COERCE=130;
		public const int UK_CONST=131;
		public const int UK_CROSS=132;
		public const int UK_DEFAULT=133;
		public const int UK_DEFAULTPROPERTIES=134;
		public const int UK_DELEGATE=135;
		public const int UK_DO=136;
		public const int UK_DOT=137;
		public const int UK_ELSE=138;
		public const int UK_ENUM=139;
		public const int UK_EVENT=140;
		public const int UK_EXTENDS=141;
		public const int UK_FALSE=142;
		public const int UK_FILTEREDITORONLY=143;
		public const int UK_FLOAT=144;
		public const int UK_FOR=145;
		public const int UK_FOREACH=146;
		public const int UK_FUNCTION=147;
		public const int UK_GOTO=148;
		public const int UK_IF=149;
		public const int UK_IGNORES=150;
		public const int UK_INT=151;
		public const int UK_INTERFACE=152;
		public const int UK_LOCAL=153;
		public const int UK_NAME=154;
		public const int UK_NATIVE=155;
		public const int UK_NEW=156;
		public const int UK_NONE=157;
		public const int UK_OPERATOR=158;
		public const int UK_POSTOPERATOR=159;
		public const int UK_PREOPERATOR=160;
		public const int UK_PRIVATE=161;
		public const int UK_REPLICATION=162;
		public const int UK_RETURN=163;
		public const int UK_STATE=164;
		public const int UK_STATIC=165;
		public const int UK_STRING=166;
		public const int UK_STRUCT=167;
		public const int UK_STRUCTDEFAULTPROPERTIES=168;
		public const int UK_SWITCH=169;
		public const int UK_TRUE=170;
		public const int UK_UNTIL=171;
		public const int UK_VAR=172;
		public const int UK_WHILE=173;
		public const int UK_WITHIN=174;
		public const int USCORE=175;
		public const int WS=176;
		public const int XOREQ=177;
		public const int CONTINUE_COMMENT=178;
		#endregion
	}
}
