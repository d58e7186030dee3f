/*
 * Parses three grammar rules into ANTLR trees for this partial parser: a begin object declaration
 * closed by two identifiers, a special struct block, and a balanced brace block whose tokens are
 * kept as they are. namedObject collects its optional class and name values and any property items
 * into rewrite streams, then, outside backtracking, rebuilds them as an AST_NAMED_OBJECT node.
 * structSpecialBlock checks its leading identifier with IsStructSpecialBlock and then hands the
 * braces to genericBlock, which calls itself for each nested left brace. All three share the
 * parser's input stream, backtracking state and tree adaptor; while state.backtracking is above
 * zero they signal failure through state.failed instead of throwing, and they build no trees. A
 * RecognitionException is reported, recovered from and turned into an error node rather than
 * passed to the caller.
 */
using System;
using Antlr.Runtime;
using Hashtable = System.Collections.Hashtable;

using Antlr.Runtime.Tree;
using AntlrParser = Antlr.VisualStudio.Package.AntlrParser;
using ITreeAdaptor = Antlr.Runtime.Tree.ITreeAdaptor;
using CommonTree = Antlr.Runtime.Tree.CommonTree;
using CommonErrorNode = Antlr.Runtime.Tree.CommonErrorNode;



namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage {
public partial class UcGrammarParser : AntlrParser {

		// $ANTLR start "namedObject"
	// UnrealScriptCompiler.g:706:1: namedObject :{...}? IDENTIFIER IDENTIFIER ({...}? UK_CLASS EQ classname= varName )? ({...}? UK_NAME EQ varname= varName )? ( defaultPropertyItem )* f= IDENTIFIER h= IDENTIFIER -> ^( AST_NAMED_OBJECT ^( AST_TYPE ( $classname)? ) ^( AST_NAME ( $varname)? ) ( defaultPropertyItem )* ) ;
	[GrammarRule("namedObject")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> namedObject()
	{
		// Parses an object declaration opened by the identifiers begin and object and closed by
		// two more identifiers. For 'Begin Object Class=Foo Name=Bar X=1 End Object' the predicate
		// passes, UK_CLASS EQ fills classname with Foo, UK_NAME EQ fills varName7 with Bar, X=1 is
		// entered as one defaultPropertyItem, and End and Object become f and h, giving
		// AST_NAMED_OBJECT(AST_TYPE(Foo), AST_NAME(Bar), item).
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		// Stays null until the rewrite step; during backtracking no rewrite runs, so the returned
		// scope carries no tree.
		CommonTree root_0 = null;

		CommonToken e = default(CommonToken);
		CommonToken IDENTIFIER1 = default(CommonToken);
		CommonToken f = default(CommonToken);
		CommonToken h = default(CommonToken);
		CommonToken UK_CLASS2 = default(CommonToken);
		CommonToken EQ3 = default(CommonToken);
		CommonToken UK_NAME5 = default(CommonToken);
		CommonToken EQ6 = default(CommonToken);
		AstParserRuleReturnScope<CommonTree, CommonToken> classname4 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> varName7 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> defaultPropertyItem8 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		// Tokens and subtrees are queued here only when not backtracking; the rewrite takes
		// property items from stream_defaultPropertyItem and builds its own streams for the class
		// and name values.
		RewriteRuleTokenStream stream_IDENTIFIER = new RewriteRuleTokenStream(adaptor,"token IDENTIFIER");
		RewriteRuleTokenStream stream_UK_CLASS = new RewriteRuleTokenStream(adaptor,"token UK_CLASS");
		RewriteRuleTokenStream stream_EQ = new RewriteRuleTokenStream(adaptor,"token EQ");
		RewriteRuleTokenStream stream_UK_NAME = new RewriteRuleTokenStream(adaptor,"token UK_NAME");
		RewriteRuleSubtreeStream stream_varName = new RewriteRuleSubtreeStream(adaptor,"rule varName");
		RewriteRuleSubtreeStream stream_defaultPropertyItem = new RewriteRuleSubtreeStream(adaptor,"rule defaultPropertyItem");
		try
		{
			// UnrealScriptCompiler.g:707:5: ({...}? IDENTIFIER IDENTIFIER ({...}? UK_CLASS EQ varName )? ({...}? UK_NAME EQ varName )? ( defaultPropertyItem )* IDENTIFIER IDENTIFIER -> ^( AST_NAMED_OBJECT ^( AST_TYPE ( $classname)? ) ^( AST_NAME ( $varname)? ) ( defaultPropertyItem )* ) )
			// UnrealScriptCompiler.g:707:7: {...}? IDENTIFIER IDENTIFIER ({...}? UK_CLASS EQ varName )? ({...}? UK_NAME EQ varName )? ( defaultPropertyItem )* IDENTIFIER IDENTIFIER
			{
			// The check compares raw token text without regard to case, so BEGIN OBJECT and begin
			// object both qualify; both tokens must still match as IDENTIFIER below.
			if (!(input.LT(1).Text.Equals("begin", StringComparison.OrdinalIgnoreCase)
						&& input.LT(2).Text.Equals("object", StringComparison.OrdinalIgnoreCase))) {
			    // While backtracking, a failed predicate only sets state.failed so the speculative
			    // attempt can give way to another alternative; otherwise it throws and the catch
			    // block at the end reports it.
			    if (state.backtracking > 0) {state.failed = true; return retval;}
			    throw new FailedPredicateException(input, "namedObject", " input.LT(1).Text.Equals(\"begin\",StringComparison.OrdinalIgnoreCase)\r\n\t\t\t&& input.LT(2).Text.Equals(\"object\",StringComparison.OrdinalIgnoreCase) ");
			}
			// e is the begin token, and the rewrite creates the AST_NAMED_OBJECT root from it.
			e = (CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_namedObject7483); if (state.failed) return retval; 
			if (state.backtracking == 0) stream_IDENTIFIER.Add(e);

			IDENTIFIER1 = (CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_namedObject7485); if (state.failed) return retval; 
			if (state.backtracking == 0) stream_IDENTIFIER.Add(IDENTIFIER1);

			// UnrealScriptCompiler.g:709:3: ({...}? UK_CLASS EQ varName )?
			int alt20 = 2;
			// The class clause is taken only when the next tokens are UK_CLASS, EQ and a token
			// from the listed set, and the synpred53 fragment then succeeds speculatively;
			// otherwise alt20 stays 2 and the clause is skipped.
			try
			{
			    int LA20_0 = input.LA(1);
			    if ( (LA20_0 == UK_CLASS) )
			    {
			        int LA20_1 = input.LA(2);
			        if ( (LA20_1 == EQ) )
			        {
			            int LA20_3 = input.LA(3);
			            if ( (LA20_3 == IDENTIFIER || LA20_3 == UK_CLASS || (LA20_3 >= UK_CONST && LA20_3 <= UK_DEFAULT) || LA20_3 == 135 || LA20_3 == 137 || LA20_3 == 140 || LA20_3 == 143 || (LA20_3 >= UK_FUNCTION && LA20_3 <= UK_GOTO) || LA20_3 == 152 || LA20_3 == UK_NAME || LA20_3 == 161 || (LA20_3 >= UK_STATE && LA20_3 <= UK_STRING) || LA20_3 == UK_SWITCH) )
			            {
			                int LA20_4 = input.LA(4);
			                if ( (EvaluatePredicate(synpred53_UcGrammar_fragment)) )
			                {
			                    alt20 = 1;
			                }
			            }
			        }
			    }
			}
			finally
			{
			}
			switch (alt20) 
			{
			    case 1 :
			        // UnrealScriptCompiler.g:709:5: {...}? UK_CLASS EQ varName
			        {
			        // The varName subtree matched here is kept as classname and later becomes the
			        // only child of AST_TYPE.
			        UK_CLASS2 = (CommonToken)Match(input,UK_CLASS,Follow._UK_CLASS_in_namedObject7497); if (state.failed) return retval; 
			        if (state.backtracking == 0) stream_UK_CLASS.Add(UK_CLASS2);

			        EQ3 = (CommonToken)Match(input,EQ,Follow._EQ_in_namedObject7499); if (state.failed) return retval; 
			        if (state.backtracking == 0) stream_EQ.Add(EQ3);

			        PushFollow(Follow._varName_in_namedObject7503);
			        classname4 = varName();
			        PopFollow();
			        if (state.failed) return retval;
			        if (state.backtracking == 0) stream_varName.Add(classname4.Tree);

			        }
			        break;

			}

			// UnrealScriptCompiler.g:710:3: ({...}? UK_NAME EQ varName )?
			int alt21 = 2;
			// Same test for the name clause with UK_NAME and synpred54; each optional clause is
			// tried once in this order, so a class clause must come before a name clause.
			try
			{
			    int LA21_0 = input.LA(1);
			    if ( (LA21_0 == UK_NAME) )
			    {
			        int LA21_1 = input.LA(2);
			        if ( (LA21_1 == EQ) )
			        {
			            int LA21_3 = input.LA(3);
			            if ( (LA21_3 == IDENTIFIER || LA21_3 == UK_CLASS || (LA21_3 >= UK_CONST && LA21_3 <= UK_DEFAULT) || LA21_3 == 135 || LA21_3 == 137 || LA21_3 == 140 || LA21_3 == 143 || (LA21_3 >= UK_FUNCTION && LA21_3 <= UK_GOTO) || LA21_3 == 152 || LA21_3 == UK_NAME || LA21_3 == 161 || (LA21_3 >= UK_STATE && LA21_3 <= UK_STRING) || LA21_3 == UK_SWITCH) )
			            {
			                int LA21_4 = input.LA(4);
			                if ( (EvaluatePredicate(synpred54_UcGrammar_fragment)) )
			                {
			                    alt21 = 1;
			                }
			            }
			        }
			    }
			}
			finally
			{
			}
			switch (alt21) 
			{
			    case 1 :
			        // UnrealScriptCompiler.g:710:5: {...}? UK_NAME EQ varName
			        {
			        // The name value goes into varName7, which the rewrite uses as the child of
			        // AST_NAME.
			        UK_NAME5 = (CommonToken)Match(input,UK_NAME,Follow._UK_NAME_in_namedObject7518); if (state.failed) return retval; 
			        if (state.backtracking == 0) stream_UK_NAME.Add(UK_NAME5);

			        EQ6 = (CommonToken)Match(input,EQ,Follow._EQ_in_namedObject7520); if (state.failed) return retval; 
			        if (state.backtracking == 0) stream_EQ.Add(EQ6);

			        PushFollow(Follow._varName_in_namedObject7524);
			        varName7 = varName();
			        PopFollow();
			        if (state.failed) return retval;
			        if (state.backtracking == 0) stream_varName.Add(varName7.Tree);

			        }
			        break;

			}

			// UnrealScriptCompiler.g:711:3: ( defaultPropertyItem )*
			try
			{
				// Reads property items until the lookahead no longer starts one: an identifier
				// followed by a token in the DOT to EQ or LBRACE to LBRACKET ranges or by LPAREN
				// starts an item, and so does any keyword from the listed set.
				for ( ; ; ) 
				{
				    int alt22 = 2;
				    try
				    {
				        int LA22_0 = input.LA(1);
				        // Two identifiers in a row start an item only when they read begin object,
				        // so a nested object is parsed as one of the items; any other pair, such
				        // as End Object, ends the loop and is matched as f and h below.
				        if ( (LA22_0 == IDENTIFIER) )
				        {
				            int LA22_1 = input.LA(2);
				            if ( (LA22_1 == IDENTIFIER) )
				            {
				                int LA22_4 = input.LA(3);
				                if ( (input.LT(1).Text.Equals("begin", StringComparison.OrdinalIgnoreCase)
				            && input.LT(2).Text.Equals("object", StringComparison.OrdinalIgnoreCase)) )
				                {
				                    alt22 = 1;
				                }
				            }
				            else if ( ((LA22_1 >= DOT && LA22_1 <= EQ) || (LA22_1 >= LBRACE && LA22_1 <= LBRACKET) || LA22_1 == LPAREN) )
				            {
				                alt22 = 1;
				            }
				        }
				        else if ( (LA22_0 == UK_CLASS || (LA22_0 >= UK_CONST && LA22_0 <= UK_DEFAULT) || LA22_0 == 135 || LA22_0 == 137 || LA22_0 == 140 || LA22_0 == 143 || (LA22_0 >= UK_FUNCTION && LA22_0 <= UK_GOTO) || LA22_0 == 152 || LA22_0 == UK_NAME || LA22_0 == 161 || (LA22_0 >= UK_STATE && LA22_0 <= UK_STRING) || LA22_0 == UK_SWITCH) )
				        {
				            alt22 = 1;
				        }
				    }
				    finally
				    {
				    }
				    if (alt22 != 1)
				    {
				        break;
				    }

				    // UnrealScriptCompiler.g:711:5: defaultPropertyItem
				    PushFollow(Follow._defaultPropertyItem_in_namedObject7533);
				    // Each item subtree is queued in order, and the rewrite adds them back in that
				    // same order after AST_NAME.
				    defaultPropertyItem8 = defaultPropertyItem();
				    PopFollow();
				    if (state.failed) return retval;
				    if (state.backtracking == 0) stream_defaultPropertyItem.Add(defaultPropertyItem8.Tree);
				}

			}
			finally
			{
			}

			// No keyword check happens here: f and h may be any two identifiers, and only
			// ValidateEndObject receives them afterwards.
			f = (CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_namedObject7544); if (state.failed) return retval; 
			if (state.backtracking == 0) stream_IDENTIFIER.Add(f);

			h = (CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_namedObject7548); if (state.failed) return retval; 
			if (state.backtracking == 0) stream_IDENTIFIER.Add(h);

			// Called only outside backtracking, so speculative passes over the same tokens never
			// invoke it.
			if ( state.backtracking == 0 ) {ValidateEndObject(f, h);}


			// AST REWRITE
			// elements:          classname, varname, defaultPropertyItem
			// token labels:      
			// rule labels:       classname, varname, retval
			// token list labels: 
			// rule list labels:  
			// wildcard labels: 
			if ( state.backtracking == 0 ) {
			retval.Tree = root_0;
			RewriteRuleSubtreeStream stream_classname = new RewriteRuleSubtreeStream(adaptor, "rule classname", classname4!=null ? classname4.Tree : null);
			RewriteRuleSubtreeStream stream_varname = new RewriteRuleSubtreeStream(adaptor, "rule varname", varName7!=null ? varName7.Tree : null);
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

			// AST_TYPE and AST_NAME are always added, even when empty, so the class sits at child
			// 0 and the name at child 1. For 'Begin Object Name=Bar End Object', AST_TYPE gets no
			// child and AST_NAME holds Bar.
			root_0 = (CommonTree)adaptor.Nil();
			// 716:3: -> ^( AST_NAMED_OBJECT ^( AST_TYPE ( $classname)? ) ^( AST_NAME ( $varname)? ) ( defaultPropertyItem )* )
			{
			    CommonTree root_1 = (CommonTree)adaptor.Nil();
			    // Only this root node is created from a token, e, with its type set to
			    // AST_NAMED_OBJECT; AST_TYPE and AST_NAME are created from a type and text alone.
			    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_NAMED_OBJECT, e), root_1);

			    // UnrealScriptCompiler.g:717:40: ^( AST_TYPE classname? )
			    {
			    CommonTree root_2 = (CommonTree)adaptor.Nil();
			    root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_TYPE, "AST_TYPE"), root_2);

			    // UnrealScriptCompiler.g:717:49: classname?
			    if ( stream_classname.HasNext )
			    {
			        adaptor.AddChild(root_2, stream_classname.NextTree());
			    }
			    stream_classname.Reset();

			    adaptor.AddChild(root_1, root_2);
			    }
			    // UnrealScriptCompiler.g:717:71: ^( AST_NAME varname? )
			    {
			    CommonTree root_2 = (CommonTree)adaptor.Nil();
			    root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_NAME, "AST_NAME"), root_2);

			    // UnrealScriptCompiler.g:717:80: varname?
			    if ( stream_varname.HasNext )
			    {
			        adaptor.AddChild(root_2, stream_varname.NextTree());
			    }
			    stream_varname.Reset();

			    adaptor.AddChild(root_1, root_2);
			    }
			    // UnrealScriptCompiler.g:718:40: defaultPropertyItem*
			    while ( stream_defaultPropertyItem.HasNext )
			    {
			        adaptor.AddChild(root_1, stream_defaultPropertyItem.NextTree());
			    }
			    stream_defaultPropertyItem.Reset();

			    // root_0 is a nil list holding the single AST_NAMED_OBJECT subtree;
			    // RulePostProcessing below reduces a nil root with one child to that child.
			    adaptor.AddChild(root_0, root_1);
			}


			retval.Tree = root_0;
			}
			}

			// Stop is the last consumed token, so the boundaries set below span from the begin
			// token to the closing identifier h.
			retval.Stop = (CommonToken)input.LT(-1);

			if ( state.backtracking == 0 )
			{
			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (CommonToken) retval.Start, (CommonToken) retval.Stop);
			}
		}

		catch (RecognitionException re)
		{
		    // Errors stop here rather than being rethrown: Recover skips ahead in the input, and
		    // the caller gets an error node spanning Start through the last consumed token.
		    ReportError(re);
		    Recover(input,re);
		retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken) retval.Start, input.LT(-1), re);

		}
		finally
		{
		}

		return retval;
	}
	// $ANTLR end "namedObject"



	// $ANTLR start "structSpecialBlock"
	// UnrealScriptCompiler.g:726:1: structSpecialBlock :{...}? IDENTIFIER genericBlock ;
	[GrammarRule("structSpecialBlock")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> structSpecialBlock()
	{
		// Parses an identifier accepted by IsStructSpecialBlock followed by a braced block. The
		// identifier becomes an AST_SPECIAL node in root_0; the genericBlock result is parsed but
		// not added to root_0, so the returned tree holds only that node.
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken IDENTIFIER15 = default(CommonToken);
		AstParserRuleReturnScope<CommonTree, CommonToken> genericBlock16 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		CommonTree IDENTIFIER15_tree = default(CommonTree);

		try
		{
			// UnrealScriptCompiler.g:727:5: ({...}? IDENTIFIER genericBlock )
			// UnrealScriptCompiler.g:727:7: {...}? IDENTIFIER genericBlock
			{
			root_0 = (CommonTree)adaptor.Nil();

			// The predicate hands the lookahead token to IsStructSpecialBlock instead of comparing
			// text here; a false result fails or throws the same way as in namedObject.
			if (!(IsStructSpecialBlock(input.LT(1)))) 
			{
			    if (state.backtracking > 0) {state.failed = true; return retval;}
			    throw new FailedPredicateException(input, "structSpecialBlock", " IsStructSpecialBlock(input.LT(1)) ");
			}
			IDENTIFIER15 = (CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_structSpecialBlock7595); if (state.failed) return retval;
			if (state.backtracking == 0) 
			{IDENTIFIER15_tree = (CommonTree)adaptor.Create(AST_SPECIAL, IDENTIFIER15);
				adaptor.AddChild(root_0, IDENTIFIER15_tree);
			}
			PushFollow(Follow._genericBlock_in_structSpecialBlock7602);
			// genericBlock consumes everything through the matching right brace, so parsing
			// resumes just after the whole block.
			genericBlock16 = genericBlock();
			PopFollow();
			if (state.failed) return retval;

			}

			retval.Stop = (CommonToken)input.LT(-1);

			if ( state.backtracking == 0 )
			{
			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (CommonToken) retval.Start, (CommonToken) retval.Stop);
			}
		}

		catch (RecognitionException re)
		{
		    ReportError(re);
		    Recover(input,re);
		retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken) retval.Start, input.LT(-1), re);

		}
		finally
		{
		}

		return retval;
	}
	// $ANTLR end "structSpecialBlock"



	// $ANTLR start "genericBlock"
	// UnrealScriptCompiler.g:732:1: genericBlock : LBRACE ( genericBlock | ~ RBRACE )* RBRACE ;
	[GrammarRule("genericBlock")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> genericBlock()
	{
		// Consumes a balanced brace block of arbitrary tokens. For '{ a { b } c }' the outer call
		// adds LBRACE, a, the inner block's tree, c and RBRACE as siblings under a nil root, while
		// the inner call matches its own pair of braces.
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken LBRACE17 = default(CommonToken);
		CommonToken set19 = default(CommonToken);
		CommonToken RBRACE21 = default(CommonToken);
		AstParserRuleReturnScope<CommonTree, CommonToken> genericBlock18 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		CommonTree LBRACE17_tree = default(CommonTree);
		CommonTree RBRACE21_tree = default(CommonTree);

		try
		{
			// UnrealScriptCompiler.g:733:5: ( LBRACE ( genericBlock | ~ RBRACE )* RBRACE )
			// UnrealScriptCompiler.g:733:7: LBRACE ( genericBlock | ~ RBRACE )* RBRACE
			{
			root_0 = (CommonTree)adaptor.Nil();

			LBRACE17 = (CommonToken)Match(input,LBRACE,Follow._LBRACE_in_genericBlock7617); if (state.failed) return retval;
			if (state.backtracking == 0) 
			{LBRACE17_tree = (CommonTree)adaptor.Create(LBRACE17);
				adaptor.AddChild(root_0, LBRACE17_tree);
			}
			// UnrealScriptCompiler.g:734:7: ( genericBlock | ~ RBRACE )*
			try
			{
				bool loop23 = true;
				while (loop23)
				{
				    int alt23 = 3;
				    try
				    {
				        int LA23_0 = input.LA(1);
				        // A left brace always opens a nested block; other tokens whose types fall
				        // in the listed ranges are taken one at a time, and a type outside them,
				        // such as RBRACE or end of input, stops the loop.
				        if ( (LA23_0 == LBRACE) )
				        {
				            alt23 = 1;
				        }
				        else if ( ((LA23_0 >= 4 && LA23_0 <= INTEGER) || (LA23_0 >= LBRACKET && LA23_0 <= QUES) || (LA23_0 >= RBRACKET && LA23_0 <= XOREQ)) )
				        {
				            alt23 = 2;
				        }
				    }
				    finally
				    {
				    }
				    switch (alt23) 
				    {
				    	case 1 :
				    	    // UnrealScriptCompiler.g:735:9: genericBlock
				    	    {
				    	    PushFollow(Follow._genericBlock_in_genericBlock7623);
				    	    genericBlock18 = genericBlock();
				    	    PopFollow();
				    	    if (state.failed) return retval;
				    	    if (state.backtracking == 0) adaptor.AddChild(root_0, genericBlock18.Tree);

				    	    }
				    	    break;
				    	case 2 :
				    	    // UnrealScriptCompiler.g:736:9: ~ RBRACE
				    	    {
				    	    // The set test is repeated before consuming; outside backtracking a
				    	    // mismatch throws MismatchedSetException, which the catch below
				    	    // reports.
				    	    set19 = (CommonToken)input.LT(1);
				    	    if ( (input.LA(1) >= 4 && input.LA(1) <= INTEGER) || (input.LA(1) >= LBRACKET && input.LA(1) <= QUES) || (input.LA(1) >= RBRACKET && input.LA(1) <= XOREQ) ) 
				    	    {
				    	        input.Consume();
				    	        if (state.backtracking == 0) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(set19));
				    	        // A successful match clears errorRecovery and failed, so ANTLR
				    	        // stops suppressing error reports left over from an earlier
				    	        // recovery.
				    	        state.errorRecovery = false;state.failed = false;
				    	    }
				    	    else 
				    	    {
				    	        if (state.backtracking > 0) {state.failed = true; return retval;}
				    	        MismatchedSetException mse = new MismatchedSetException(null,input);
				    	        throw mse;
				    	    }


				    	    }
				    	    break;

				    	default:
				    	    loop23 = false;
				    	    break;
				    }
				}

			}
			finally
			{
			}

			// If the loop stopped on something other than RBRACE, such as end of input, this Match
			// fails and the catch below handles it.
			RBRACE21 = (CommonToken)Match(input,RBRACE,Follow._RBRACE_in_genericBlock7641); if (state.failed) return retval;
			if (state.backtracking == 0)
			{
				RBRACE21_tree = (CommonTree)adaptor.Create(RBRACE21);
				adaptor.AddChild(root_0, RBRACE21_tree);
			}
			if ( state.backtracking == 0 )
			{
			   		// Both calls get the opening and closing brace tokens and run only on the real
			   		// parse, never on speculative passes.
			   		Match(LBRACE17, RBRACE21); // Matches LBRACE to RBRACE
			   		Region(LBRACE17, RBRACE21); // Sets source region
			   	}

			}

			retval.Stop = (CommonToken)input.LT(-1);

			if ( state.backtracking == 0 )
			{
			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (CommonToken) retval.Start, (CommonToken) retval.Stop);
			}
		}

		catch (RecognitionException re)
		{
		    // Because each nested call catches its own errors, an unbalanced inner block comes
		    // back to the outer loop as an error node, which is added as a child, and the outer
		    // loop keeps reading.
		    ReportError(re);
		    Recover(input,re);
		retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken) retval.Start, input.LT(-1), re);

		}
		finally
		{
		}

		return retval;
	}
	// $ANTLR end "genericBlock"
}
}
