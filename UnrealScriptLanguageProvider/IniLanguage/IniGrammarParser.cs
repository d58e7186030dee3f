namespace  VelraVik.UnrealScriptLanguageProvider.IniLanguage 
{
using System;
using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;


using System.CodeDom.Compiler;
using Antlr.Runtime.Tree;
using ANTLR 		= Antlr;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.Package;

[System.CodeDom.Compiler.GeneratedCodeAttribute("ANTLR", "3.5.0.2")]
[System.CLSCompliant(false)]
public partial class IniGrammarParser : Antlr.VisualStudio.Package.AntlrParser
{
	public const int EOF=-1;
	public const int ANYCHAR=4;
	public const int COMMENT=5;
	public const int DIGIT=6;
	public const int DOT=7;
	public const int EQ=8;
	public const int IDENTIFIER=9;
	public const int LBRACKET=10;
	public const int LETTER=11;
	public const int NEWLINE=12;
	public const int RBRACKET=13;
	public const int SCHAR=14;
	public const int STRING_CONSTANT=15;
	public const int WS=16;
	public const int T__17=17;
	public const int T__18=18;
	public const int T__19=19;
	public const int T__20=20;
	public const int T__21=21;

	private ANTLR::Runtime.Tree.ITreeAdaptor adaptor;
	internal static readonly string[] tokenNames = new string[] {
		"<invalid>", "<EOR>", "<DOWN>", "<UP>", "ANYCHAR", "COMMENT", "DIGIT",
		"DOT", "EQ", "IDENTIFIER", "LBRACKET", "LETTER", "NEWLINE", "RBRACKET",
		"SCHAR", "STRING_CONSTANT", "WS", "'!'", "'&'", "'+'", "'-'", "'/'"
	};




	public IniGrammarParser(ANTLR::Runtime.ITokenStream input, IAntlrErrorHandler errorHandler) : this(input)
	{
		this.ErrorHandler = errorHandler;
	}
	
	public override bool Parse( AntlrLanguageService languageService, Microsoft.VisualStudio.Package.ParseRequest request )
	{
		if ( request.IsSynchronous ) return false;
		try
		{
			ANTLR::Runtime.IAstRuleReturnScope<ANTLR::Runtime.Tree.CommonTree> r = grammarDef();
			IniSource source = languageService.GetSource(request.View) as IniSource;
			if (source != null) source.ParseResult = r;
		return true;
		}
		catch (ANTLR::Runtime.Tree.RewriteEarlyExitException)
		{
			String msg = "Parsing failed here. Exception: RewriteEarlyExitException";
			ErrorHandler.AddError(msg, 0, 0, 1, Severity.Fatal , false);
		}
		catch (ANTLR::Runtime.Tree.RewriteEmptyStreamException e)
		{
		   String msg = String.Format("Parsing failed at {0}. Exception: RewriteEmptyStreamException", e.Message ?? "???");
		   ErrorHandler.AddError(msg, 0, 0, 1, Severity.Fatal, false);
		}
		return false;
	}

	public IniGrammarParser(ANTLR::Runtime.ITokenStream input)
		: this(input, new ANTLR::Runtime.RecognizerSharedState()) {
	}

	protected readonly ANTLR::Runtime.Misc.ListStack<section_scope> section_stack = new  ANTLR::Runtime.Misc.ListStack<section_scope>();
	
	public IniGrammarParser(ANTLR::Runtime.ITokenStream input, ANTLR::Runtime.RecognizerSharedState state)
		: base(input, state) {
		ANTLR::Runtime.Tree.ITreeAdaptor treeAdaptor = null;
		this.TreeAdaptor = (treeAdaptor != null) ? treeAdaptor : new Antlr.Runtime.Tree.CommonTreeAdaptor();
	}
		

	public ANTLR::Runtime.Tree.ITreeAdaptor TreeAdaptor
	{
		get { return this.adaptor; }
		set
		{
		    this.adaptor = value;
		}
	}

	public override string[] TokenNames {
		get { return IniGrammarParser.tokenNames; }
	}

	public override string GrammarFileName {
		get { return "IniLanguage\\IniGrammar.g3"; }
	}


	protected sealed class section_scope
	{
		public string name;
		public section_scope(IniGrammarParser grammar)
		{
		}
	}

	// $ANTLR start "grammarDef"
	// IniGrammar.g3:48:1: grammarDef : ( NEWLINE )* ( section )* ;
	[GrammarRule("grammarDef")]
	private ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> grammarDef()
	{
		ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> retval = new ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken>();
		retval.Start = input.LT(1);
		
		CommonTree root_0 = null;

		IToken NEWLINE1 = null;
		ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> section2 =null;

		CommonTree NEWLINE1_tree=null;

		try
		{
			// IniGrammar.g3:49:3: ( NEWLINE )* ( section )*
			{
			root_0 = (CommonTree)adaptor.Nil();



			// IniGrammar.g3:49:3: ( NEWLINE )*
			while (true)
			{
				int alt1 = 2;
				int LA1_0 = input.LA(1);

				if ( (LA1_0 == NEWLINE) )
				{
					alt1 = 1;
				}

				if ( alt1 != 1 ) break;

				// IniGrammar.g3:0:0: NEWLINE
				NEWLINE1=(IToken)Match(input,NEWLINE,Follow._NEWLINE_in_grammarDef84); 
				NEWLINE1_tree = (CommonTree)adaptor.Create(NEWLINE1);
				adaptor.AddChild(root_0, NEWLINE1_tree);
			}

			// IniGrammar.g3:49:12: ( section )*
			while (true)
			{
				int alt2 = 2;
				int LA2_0 = input.LA(1);

				if ( (LA2_0 == LBRACKET) )
				{
					alt2 = 1;
				}

				if ( alt2 != 1 ) break;

				// IniGrammar.g3:0:0: section
				PushFollow(Follow._section_in_grammarDef87);
				section2 = section();
				PopFollow();

				adaptor.AddChild(root_0, section2.Tree);
			}



			retval.Stop = input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);


			}
		}

		catch (RecognitionException re)
 {
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

		}
		finally
		{
		}
		return retval;
	}
	// $ANTLR end "grammarDef"


	// $ANTLR start "section"
	// IniGrammar.g3:51:1: section : heading ( NEWLINE | element ( EOF | NEWLINE ) )* ;
	[GrammarRule("section")]
	private ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> section()
	{
		section_stack.Push(new section_scope(this));
		ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> retval = new ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken>();
		retval.Start = input.LT(1);
		
		CommonTree root_0 = null;

		IToken NEWLINE4 = null;
		IToken set6 = null;
		ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> heading3 =null;
		ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> element5 =null;

		CommonTree NEWLINE4_tree=null;
		IToken topStopToken = null;

		try
		{
			// IniGrammar.g3:52:3: heading ( NEWLINE | element ( EOF | NEWLINE ) )*
			{
			root_0 = (CommonTree)adaptor.Nil();


			PushFollow(Follow._heading_in_section108);
			heading3 = heading();
			PopFollow();

			adaptor.AddChild(root_0, heading3.Tree);

			topStopToken = ((heading3 != null) ? ((IToken)heading3.Stop) : null);

			// IniGrammar.g3:54:3: ( NEWLINE | element ( EOF | NEWLINE ) )*
			while (true)
			{
				int alt3 = 3;
				switch ( input.LA(1) ) 
				{
				case NEWLINE:
					{
					alt3 = 1;
					}
					break;
				case DOT:
				case IDENTIFIER:
				case T__17:
				case T__18:
				case T__19:
				case T__20:
				case T__21:
					{
					alt3 = 2;
					}
					break;
				}

				if ( alt3 == 1 )
				{
					// IniGrammar.g3:54:5: NEWLINE
					NEWLINE4=(IToken)Match(input,NEWLINE,Follow._NEWLINE_in_section118); 
					NEWLINE4_tree = (CommonTree)adaptor.Create(NEWLINE4);
					adaptor.AddChild(root_0, NEWLINE4_tree);
				}
				else if ( alt3 == 2 )
				{
					// IniGrammar.g3:55:5: element ( EOF | NEWLINE )
					PushFollow(Follow._element_in_section126);
					element5 = element();
					PopFollow();

					adaptor.AddChild(root_0, element5.Tree);
					set6 = input.LT(1);
					if ( input.LA(1) == -1 || input.LA(1) == NEWLINE ) 
					{
					    input.Consume();
					    adaptor.AddChild(root_0, (CommonTree)adaptor.Create(set6));
					    state.errorRecovery = false;
					}
					else 
					{
					    MismatchedSetException mse = new MismatchedSetException(null,input);
					    throw mse;
					}

					topStopToken = ((element5 != null) ? ((IToken)element5.Stop) : null);
				}
				else
				{
					break;
				}
			}

			AddType(section_stack.Peek().name, ((heading3 != null) ? ((IToken)heading3.Start) : null), topStopToken, IconImageIndex.Class );
			if ( topStopToken != null ) { Region(((heading3 != null) ? ((IToken)heading3.Start) : null), topStopToken, ((heading3 != null) ? input.ToString(((IToken)heading3.Start),((IToken)heading3.Stop)) : null)); }  


			}

			retval.Stop = input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}

		catch (RecognitionException re)
 {
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

		}
		finally
		{
			section_stack.Pop();

		}
		return retval;
	}
	// $ANTLR end "section"


	// $ANTLR start "heading"
	// IniGrammar.g3:60:1: heading : LBRACKET headerIdentifiers RBRACKET ;
	[GrammarRule("heading")]
	private ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> heading()
	{
		ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> retval = new ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken>();
		retval.Start = input.LT(1);
		
		CommonTree root_0 = null;

		IToken LBRACKET7 = null;
		IToken RBRACKET9 = null;
		ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> headerIdentifiers8 =null;

		CommonTree LBRACKET7_tree=null;
		CommonTree RBRACKET9_tree=null;

		try
		{
			// IniGrammar.g3:61:5: LBRACKET headerIdentifiers RBRACKET
			{
			root_0 = (CommonTree)adaptor.Nil();


			LBRACKET7=(IToken)Match(input,LBRACKET,Follow._LBRACKET_in_heading165); 
			LBRACKET7_tree = (CommonTree)adaptor.Create(LBRACKET7);
			adaptor.AddChild(root_0, LBRACKET7_tree);


			PushFollow(Follow._headerIdentifiers_in_heading169);
			headerIdentifiers8 = headerIdentifiers();
			PopFollow();

			adaptor.AddChild(root_0, headerIdentifiers8.Tree);

			RBRACKET9=(IToken)Match(input,RBRACKET,Follow._RBRACKET_in_heading173); 
			RBRACKET9_tree = (CommonTree)adaptor.Create(RBRACKET9);
			adaptor.AddChild(root_0, RBRACKET9_tree);


			section_stack.Peek().name = ((headerIdentifiers8 != null) ? input.ToString(((IToken)headerIdentifiers8.Start),((IToken)headerIdentifiers8.Stop)) : null);

			Match(LBRACKET7, RBRACKET9);  


			}

			retval.Stop = input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}

		catch (RecognitionException re)
 {
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

		}
		finally
		{
		}
		return retval;
	}
	// $ANTLR end "heading"


	// $ANTLR start "headerIdentifiers"
	// IniGrammar.g3:65:1: headerIdentifiers : ( options {greedy=true; } : ~ ( NEWLINE | RBRACKET ) )+ ;
	[GrammarRule("headerIdentifiers")]
	private ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> headerIdentifiers()
	{
		ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> retval = new ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken>();
		retval.Start = input.LT(1);
		
		CommonTree root_0 = null;

		IToken set10 = null;

		try
		{
			// IniGrammar.g3:67:3: ( options {greedy=true; } : ~ ( NEWLINE | RBRACKET ) )+
			{
			root_0 = (CommonTree)adaptor.Nil();


			int cnt4 = 0;
			while (true)
			{
				int alt4 = 2;
				int LA4_0 = input.LA(1);

				if ( ((LA4_0 >= ANYCHAR && LA4_0 <= LETTER) || (LA4_0 >= SCHAR && LA4_0 <= T__21)) )
				{
					alt4 = 1;
				}

				if ( alt4 != 1 )
				{
					if ( cnt4 >= 1 ) break;
					EarlyExitException eee4 = new EarlyExitException(4, input);
					throw eee4;
				}

				// IniGrammar.g3:68:3: ~ ( NEWLINE | RBRACKET )
				set10 = input.LT(1);
				if ( (input.LA(1) >= ANYCHAR && input.LA(1) <= LETTER) || (input.LA(1) >= SCHAR && input.LA(1) <= T__21) ) 
				{
				    input.Consume();
				    adaptor.AddChild(root_0, (CommonTree)adaptor.Create(set10));
				    state.errorRecovery = false;
				}
				else 
				{
				    MismatchedSetException mse = new MismatchedSetException(null,input);
				    throw mse;
				}

				cnt4++;
			}



			retval.Stop = input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
			}
		}

		catch (RecognitionException re)
 {
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

		}
		finally
		{
		}
		return retval;
	}
	// $ANTLR end "headerIdentifiers"


	// $ANTLR start "identifiers"
	// IniGrammar.g3:71:1: identifiers : IDENTIFIER ( ( DOT )? IDENTIFIER )* ;
	[GrammarRule("identifiers")]
	private ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> identifiers()
	{
		ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> retval = new ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken>();
		retval.Start = input.LT(1);
		
		CommonTree root_0 = null;

		IToken IDENTIFIER11 = null;
		IToken DOT12 = null;
		IToken IDENTIFIER13 = null;

		CommonTree IDENTIFIER11_tree=null;
		CommonTree DOT12_tree=null;
		CommonTree IDENTIFIER13_tree=null;

		try
		{
			// IniGrammar.g3:73:3: IDENTIFIER ( ( DOT )? IDENTIFIER )*
			{
			root_0 = (CommonTree)adaptor.Nil();


			IDENTIFIER11=(IToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_identifiers209); 
			IDENTIFIER11_tree = (CommonTree)adaptor.Create(IDENTIFIER11);
			adaptor.AddChild(root_0, IDENTIFIER11_tree);


			// IniGrammar.g3:73:14: ( ( DOT )? IDENTIFIER )*
			while (true)
			{
				int alt6 = 2;
				int LA6_0 = input.LA(1);

				if ( (LA6_0 == DOT || LA6_0 == IDENTIFIER) )
				{
					alt6 = 1;
				}

				if ( alt6 != 1 ) break;

				// IniGrammar.g3:73:16: ( DOT )?
				int alt5 = 2;
				if ( (input.LA(1) == DOT) )
				{
					alt5 = 1;
				}

				if ( alt5 == 1 )
				{
					// IniGrammar.g3:0:0: DOT
					DOT12=(IToken)Match(input,DOT,Follow._DOT_in_identifiers212); 
					DOT12_tree = (CommonTree)adaptor.Create(DOT12);
					adaptor.AddChild(root_0, DOT12_tree);
				}

				IDENTIFIER13=(IToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_identifiers215); 
				IDENTIFIER13_tree = (CommonTree)adaptor.Create(IDENTIFIER13);
				adaptor.AddChild(root_0, IDENTIFIER13_tree);
			}



			retval.Stop = input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);


			}
		}

		catch (RecognitionException re)
 {
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

		}
		finally
		{
		}
		return retval;
	}
	// $ANTLR end "identifiers"


	// $ANTLR start "element"
	// IniGrammar.g3:78:1: element : ( '+' | '-' | DOT | '!' | '&' | '/' )? identifiers ( LBRACKET IDENTIFIER RBRACKET )? EQ ( value )? ;
	[GrammarRule("element")]
	private ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> element()
	{
		ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> retval = new ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken>();
		retval.Start = input.LT(1);
		
		CommonTree root_0 = null;

		IToken string_literal14 = null;
		IToken string_literal15 = null;
		IToken DOT16 = null;
		IToken string_literal17 = null;
		IToken string_literal18 = null;
		IToken string_literal19 = null;
		IToken LBRACKET21 = null;
		IToken IDENTIFIER22 = null;
		IToken RBRACKET23 = null;
		IToken EQ24 = null;
		ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> identifiers20 =null;
		ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> value25 =null;

		CommonTree string_literal14_tree=null;
		CommonTree string_literal15_tree=null;
		CommonTree DOT16_tree=null;
		CommonTree string_literal17_tree=null;
		CommonTree string_literal18_tree=null;
		CommonTree string_literal19_tree=null;
		CommonTree LBRACKET21_tree=null;
		CommonTree IDENTIFIER22_tree=null;
		CommonTree RBRACKET23_tree=null;
		CommonTree EQ24_tree=null;
		IToken startToken = null;

		try
		{
			// IniGrammar.g3:79:5: ( '+' | '-' | DOT | '!' | '&' | '/' )? identifiers ( LBRACKET IDENTIFIER RBRACKET )? EQ ( value )?
			{
			root_0 = (CommonTree)adaptor.Nil();


			// IniGrammar.g3:79:5: ( '+' | '-' | DOT | '!' | '&' | '/' )?
			int alt7 = 7;
			switch ( input.LA(1) ) 
			{
			    case T__19:
			    	{
			    	alt7 = 1;
			    	}
			        break;
			    case T__20:
			    	{
			    	alt7 = 2;
			    	}
			        break;
			    case DOT:
			    	{
			    	alt7 = 3;
			    	}
			        break;
			    case T__17:
			    	{
			    	alt7 = 4;
			    	}
			        break;
			    case T__18:
			    	{
			    	alt7 = 5;
			    	}
			        break;
			    case T__21:
			    	{
			    	alt7 = 6;
			    	}
			        break;
			}
			switch (alt7) 
			{
				case 1:
					// IniGrammar.g3:79:7: '+'
					{
					string_literal14=(IToken)Match(input,T__19,Follow._19_in_element237); 
					string_literal14_tree = (CommonTree)adaptor.Create(string_literal14);
					adaptor.AddChild(root_0, string_literal14_tree);

					startToken = string_literal14;
					}
					break;
				case 2:
					// IniGrammar.g3:81:7: '-'
					{
					string_literal15=(IToken)Match(input,T__20,Follow._20_in_element247); 
					string_literal15_tree = (CommonTree)adaptor.Create(string_literal15);
					adaptor.AddChild(root_0, string_literal15_tree);

					startToken = string_literal15;
					}
					break;
				case 3:
					// IniGrammar.g3:83:7: DOT
					{
					DOT16=(IToken)Match(input,DOT,Follow._DOT_in_element257); 
					DOT16_tree = (CommonTree)adaptor.Create(DOT16);
					adaptor.AddChild(root_0, DOT16_tree);

					startToken = DOT16;
					}
					break;
				case 4:
					// IniGrammar.g3:85:7: '!'
					{
					string_literal17=(IToken)Match(input,T__17,Follow._17_in_element267); 
					string_literal17_tree = (CommonTree)adaptor.Create(string_literal17);
					adaptor.AddChild(root_0, string_literal17_tree);

					startToken = string_literal17;
					}
					break;
				case 5:
					// IniGrammar.g3:87:7: '&'
					{
					string_literal18=(IToken)Match(input,T__18,Follow._18_in_element277); 
					string_literal18_tree = (CommonTree)adaptor.Create(string_literal18);
					adaptor.AddChild(root_0, string_literal18_tree);

					startToken = string_literal18;
					}
					break;
				case 6:
					// IniGrammar.g3:89:7: '/'
					{
					string_literal19=(IToken)Match(input,T__21,Follow._21_in_element287); 
					string_literal19_tree = (CommonTree)adaptor.Create(string_literal19);
					adaptor.AddChild(root_0, string_literal19_tree);

					startToken = string_literal19;
					}
					break;

			}

			PushFollow(Follow._identifiers_in_element298);
			identifiers20 = identifiers();
			PopFollow();

			adaptor.AddChild(root_0, identifiers20.Tree);

			if ( startToken == null )
			{
				startToken = ((identifiers20 != null) ? ((IToken)identifiers20.Start) : null);
			}

			// IniGrammar.g3:92:5: ( LBRACKET IDENTIFIER RBRACKET )?
			int alt8 = 2;
			int LA8_0 = input.LA(1);

			if ( (LA8_0 == LBRACKET) )
			{
				alt8 = 1;
			}
			switch (alt8) 
			{
			case 1:
				// IniGrammar.g3:92:7: LBRACKET IDENTIFIER RBRACKET
				{
				LBRACKET21=(IToken)Match(input,LBRACKET,Follow._LBRACKET_in_element308); 
				LBRACKET21_tree = (CommonTree)adaptor.Create(LBRACKET21);
				adaptor.AddChild(root_0, LBRACKET21_tree);


				IDENTIFIER22=(IToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_element310); 
				IDENTIFIER22_tree = (CommonTree)adaptor.Create(IDENTIFIER22);
				adaptor.AddChild(root_0, IDENTIFIER22_tree);


				RBRACKET23=(IToken)Match(input,RBRACKET,Follow._RBRACKET_in_element312); 
				RBRACKET23_tree = (CommonTree)adaptor.Create(RBRACKET23);
				adaptor.AddChild(root_0, RBRACKET23_tree);


				Match(LBRACKET21, RBRACKET23);  

				}
				break;

			}

			EQ24=(IToken)Match(input,EQ,Follow._EQ_in_element320); 
			EQ24_tree = (CommonTree)adaptor.Create(EQ24);
			adaptor.AddChild(root_0, EQ24_tree);


			// IniGrammar.g3:97:5: ( value )?
			int alt9 = 2;
			int LA9_0 = input.LA(1);

			if ( ((LA9_0 >= ANYCHAR && LA9_0 <= LETTER) || (LA9_0 >= RBRACKET && LA9_0 <= T__21)) )
			{
				alt9 = 1;
			}
			switch (alt9) 
			{
			case 1:
				// IniGrammar.g3:97:7: value
				{
				PushFollow(Follow._value_in_element324);
				value25 = value();
				PopFollow();

				adaptor.AddChild(root_0, value25.Tree);
				}
				break;

			}

			AddMember(((identifiers20 != null) ? input.ToString(((IToken)identifiers20.Start),((IToken)identifiers20.Stop)) : null), startToken, ((identifiers20 != null) ? ((IToken)identifiers20.Stop) : null), IconImageIndex.EnumMember );


			}

			retval.Stop = input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
		}

		catch (RecognitionException re)
 {
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

		}
		finally
		{
		}
		return retval;
	}
	// $ANTLR end "element"


	// $ANTLR start "value"
	// IniGrammar.g3:102:1: value : ( options {greedy=true; } : ~ ( NEWLINE ) )+ ;
	[GrammarRule("value")]
	private ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> value()
	{
		ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken> retval = new ANTLR::Runtime.AstParserRuleReturnScope<ANTLR::Runtime.Tree.CommonTree, ANTLR::Runtime.IToken>();
		retval.Start = input.LT(1);
		
		CommonTree root_0 = null;

		IToken set26 = null;

		try
		{
			// IniGrammar.g3:103:5: ( options {greedy=true; } : ~ ( NEWLINE ) )+
			{
			root_0 = (CommonTree)adaptor.Nil();


			int cnt10 = 0;
			while (true)
			{
				int alt10 = 2;
				int LA10_0 = input.LA(1);

				if ( ((LA10_0 >= ANYCHAR && LA10_0 <= LETTER) || (LA10_0 >= RBRACKET && LA10_0 <= T__21)) )
				{
					alt10 = 1;
				}

				if ( alt10 != 1 )
				{
					if ( cnt10 >= 1 ) break;
					EarlyExitException eee10 = new EarlyExitException(10, input);
					throw eee10;
				}

				// IniGrammar.g3:104:3: ~ ( NEWLINE )
				set26 = input.LT(1);
				if ( (input.LA(1) >= ANYCHAR && input.LA(1) <= LETTER) || (input.LA(1) >= RBRACKET && input.LA(1) <= T__21) ) 
				{
				    input.Consume();
				    adaptor.AddChild(root_0, (CommonTree)adaptor.Create(set26));
				    state.errorRecovery = false;
				}
				else 
				{
				    MismatchedSetException mse = new MismatchedSetException(null,input);
				    throw mse;
				}

				cnt10++;
			}



			retval.Stop = input.LT(-1);

			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
			}
		}

		catch (RecognitionException re)
 {
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);

		}
		finally
		{
		}
		return retval;
	}
	// $ANTLR end "value"

	#region Follow sets
	private static class Follow
	{
		public static readonly BitSet _NEWLINE_in_grammarDef84 = new BitSet(new ulong[]{0x0000000000001402UL});
		public static readonly BitSet _section_in_grammarDef87 = new BitSet(new ulong[]{0x0000000000000402UL});
		public static readonly BitSet _heading_in_section108 = new BitSet(new ulong[]{0x00000000003E1282UL});
		public static readonly BitSet _NEWLINE_in_section118 = new BitSet(new ulong[]{0x00000000003E1282UL});
		public static readonly BitSet _element_in_section126 = new BitSet(new ulong[]{0x0000000000000000UL});
		public static readonly BitSet _set_in_section128 = new BitSet(new ulong[]{0x00000000003E1282UL});
		public static readonly BitSet _LBRACKET_in_heading165 = new BitSet(new ulong[]{0x00000000003FCFF0UL});
		public static readonly BitSet _headerIdentifiers_in_heading169 = new BitSet(new ulong[]{0x0000000000002000UL});
		public static readonly BitSet _RBRACKET_in_heading173 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet _IDENTIFIER_in_identifiers209 = new BitSet(new ulong[]{0x0000000000000282UL});
		public static readonly BitSet _DOT_in_identifiers212 = new BitSet(new ulong[]{0x0000000000000200UL});
		public static readonly BitSet _IDENTIFIER_in_identifiers215 = new BitSet(new ulong[]{0x0000000000000282UL});
		public static readonly BitSet _19_in_element237 = new BitSet(new ulong[]{0x0000000000000200UL});
		public static readonly BitSet _20_in_element247 = new BitSet(new ulong[]{0x0000000000000200UL});
		public static readonly BitSet _DOT_in_element257 = new BitSet(new ulong[]{0x0000000000000200UL});
		public static readonly BitSet _17_in_element267 = new BitSet(new ulong[]{0x0000000000000200UL});
		public static readonly BitSet _18_in_element277 = new BitSet(new ulong[]{0x0000000000000200UL});
		public static readonly BitSet _21_in_element287 = new BitSet(new ulong[]{0x0000000000000200UL});
		public static readonly BitSet _identifiers_in_element298 = new BitSet(new ulong[]{0x0000000000000500UL});
		public static readonly BitSet _LBRACKET_in_element308 = new BitSet(new ulong[]{0x0000000000000200UL});
		public static readonly BitSet _IDENTIFIER_in_element310 = new BitSet(new ulong[]{0x0000000000002000UL});
		public static readonly BitSet _RBRACKET_in_element312 = new BitSet(new ulong[]{0x0000000000000100UL});
		public static readonly BitSet _EQ_in_element320 = new BitSet(new ulong[]{0x00000000003FEFF2UL});
		public static readonly BitSet _value_in_element324 = new BitSet(new ulong[]{0x0000000000000002UL});
	}
	#endregion Follow sets
}
}
