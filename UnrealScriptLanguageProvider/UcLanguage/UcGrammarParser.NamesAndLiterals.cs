/*
 * Parses qualified names, literal values, numbers and type names for the UnrealScript grammar.
 * Each rule reads tokens from input and builds a CommonTree through the shared adaptor. typename
 * calls qid for dotted names and for class<...> element types, and literal chooses among strings,
 * names, numbers and the true, false and none keywords. All four rules share the parser state.
 * While state.backtracking is above zero they only test whether the input matches: a mismatch sets
 * state.failed instead of throwing, and no trees are built. At backtracking zero a mismatch is
 * reported, the input is recovered, and an error node covering the consumed tokens becomes the
 * rule's tree.
 */
namespace  VelraVik.UnrealScriptLanguageProvider.UcLanguage 
{
using System;
using System.Collections.Generic;
using Antlr.Runtime;
using Hashtable = System.Collections.Hashtable;
using Antlr.VisualStudio.Package;
using Antlr.Runtime.Tree;
using IToken = Antlr.Runtime.IToken;
using TokenTypes = Antlr.Runtime.TokenTypes;

using System.ComponentModel.Design;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.OLE.Interop;

using Enum = System.Enum;


public partial class UcGrammarParser : AntlrParser
{
	/// <summary>
	/// Parses one or more varName elements joined by DOT and returns one AST_QID node. Its text is
	/// the full dotted name, its children are the individual name trees, and its token is the first
	/// name's token. For Engine.Actor the result is ^(AST_QID 'Engine.Actor' Engine Actor).
	/// </summary>
	[GrammarRule("qid")]
	private AstParserRuleReturnScope<CommonTree,CommonToken> qid()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		// Start records the first lookahead token so that the finished tree, or an error node, can
		// be given token boundaries.
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken DOT1 = null;
		// Collects each parsed name subtree in order; the rewrite below turns this list into the
		// children of the AST_QID node.
		List<CommonTree> list_names=null;
		AstParserRuleReturnScope<CommonTree, CommonToken> names = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		RewriteRuleTokenStream stream_DOT = new RewriteRuleTokenStream(adaptor,"token DOT");
		RewriteRuleSubtreeStream stream_varName = new RewriteRuleSubtreeStream(adaptor,"rule varName");
		// Builds the dotted text, e.g. 'Engine' and then '.Actor', which becomes the AST_QID
		// node's text. It is only appended to outside backtracking.
		System.Text.StringBuilder nameBuilder = new System.Text.StringBuilder (); 
		 
		try 
    	{
    	    // UcGrammar.g:102:2: ( names+= varName ( DOT names+= varName )* -> ^( AST_QID[$names[0].Start, nameBuilder.ToString()] $names+ ) )
    	    // UcGrammar.g:102:4: names+= varName ( DOT names+= varName )*
    	    {
    	    	// PushFollow and PopFollow keep the follow set of the current position on a stack,
    	    	// so error recovery inside varName knows which tokens may come next.
    	    	PushFollow(Follow._varName_in_qid7672);
    	    	names = varName();
    	    	PopFollow();

    	    	// A failed match during backtracking returns at once with no tree; the caller sees
    	    	// state.failed and drops this path.
    	    	if (state.failed) return retval;
    	    	if ( (state.backtracking == 0) ) stream_varName.Add(names.Tree);
    	    	if (list_names == null) list_names = new List<CommonTree>();
    	    	list_names.Add(names.Tree);

    	    	// Skipped while backtracking, so speculative parses leave the builder untouched.
    	    	if ( state.backtracking == 0 )
    	    	{ nameBuilder.Append (names.Tree.Token.Text); }
    	    	// UcGrammar.g:102:41: ( DOT names+= varName )*
    	    	do 
    	    	{
    	    	    // alt42 stays 2, which means stop, unless the next token is DOT and predicate
    	    	    // synpred55 confirms the rest of the loop body. Otherwise the DOT is left
    	    	    // unconsumed for the caller.
    	    	    int alt42 = 2;
    	    	    try 
    	    	    {
    	    	        if ( (input.LA(1) == DOT) && (EvaluatePredicate(synpred55_UcGrammar_fragment)) )
    	    	        {
    	    	            alt42 = 1;
    	    	        }

    	    	    }
    	    	    finally 
    	    		{
    	    	    	DebugExitDecision(42);
    	    		}
    	    		// Leaving the loop here ends the name list; for A.B the body runs once and the
    	    		// loop exits on the token after B.
    	    		if (alt42 != 1)
    	    		    break;

    			    // UcGrammar.g:102:42: DOT names+= varName
    			    {
    				DOT1=(CommonToken)Match(input,DOT,Follow._DOT_in_qid7689); if (state.failed) return retval; 
    				if ( (state.backtracking == 0) ) stream_DOT.Add(DOT1);

    				PushFollow(Follow._varName_in_qid7693);
    				names = varName();
    				PopFollow();

    				if (state.failed) return retval;
    				if ( (state.backtracking == 0) ) stream_varName.Add(names.Tree);
    				if (list_names == null) list_names = new List<CommonTree>();
    				list_names.Add(names.Tree);

    				// The dot is added together with the following name rather than with the DOT
    				// token, so the text never ends in a trailing dot.
    				if ( state.backtracking == 0 )
    				{ nameBuilder.Append ("." + names.Tree.Token.Text); }

    			    }
    	    	} while (true);

    	    }

    	    // The rewrite runs only outside backtracking. By this point list_names holds at least
    	    // the first name, because it is added before the loop.
    	    if ( (state.backtracking == 0) )
    	    {
    	    	// AST REWRITE
    	    	// elements:          names
    	    	// token labels:      
    	    	// rule labels:       retval
    	    	// token list labels: 
    	    	// rule list labels:  names
    	    	// wildcard labels: 
    	    	retval.Tree = root_0;
    	    	RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
    	    	RewriteRuleSubtreeStream stream_names = new RewriteRuleSubtreeStream(adaptor, "token names",list_names);

    	    	// A nil root serves as a temporary holder; the AST_QID subtree built under root_1
    	    	// is attached to it, and post-processing later lifts it out.
    	    	root_0 = (CommonTree)adaptor.Nil();
    	    	// 103:4: -> ^( AST_QID[$names[0].Start, nameBuilder.ToString()] $names+ )
    	    	{
    	    	    // UcGrammar.g:103:7: ^( AST_QID[$names[0].Start, nameBuilder.ToString()] $names+ )
    	    	    {
    	    	    CommonTree root_1 = (CommonTree)adaptor.Nil();
    	    	    // The new AST_QID node reuses the first name's token, so it is positioned at
    	    	    // the start of the dotted name, but its text is replaced by the joined string.
    	    	    root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_QID, ((CommonTree)list_names[0]).Token, nameBuilder.ToString()), root_1);

    	    	    // Enforces the one-or-more rule of the rewrite; the first name is always added
    	    	    // before the loop, so reaching the rewrite means the list is not empty.
    	    	    if ( !(stream_names.HasNext) )
    	    	    {
    	    	        throw new RewriteEarlyExitException();
    	    	    }
    	    	    while ( stream_names.HasNext )
    	    	    {
    	    	        // Each collected name is added in order, so Engine.Actor gets two
    	    	        // children, Engine and then Actor.
    	    	        adaptor.AddChild(root_1, stream_names.NextTree());

    	    	    }
    	    	    stream_names.Reset();

    	    	    adaptor.AddChild(root_0, root_1);
    	    	    }

    	    	}

    	    	retval.Tree = root_0;
    	    }

    		// Stop is the last consumed token (LT(-1)), e.g. Actor for Engine.Actor.
    		retval.Stop = (CommonToken)input.LT(-1);

    		if ( (state.backtracking == 0) )
    		{	retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    			adaptor.SetTokenBoundaries(retval.Tree, (CommonToken) retval.Start, (CommonToken) retval.Stop);
    		}
        }

        catch (RecognitionException re)
    	{
    		// ReportError logs the problem, and Recover skips tokens until one that can follow.
    		// The error node, spanning Start through the last consumed token, then takes the place
    		// of the tree, so callers still receive a tree.
    		ReportError(re);
    		Recover(input,re);
    	retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken) retval.Start, input.LT(-1), re);

        }
        finally 
    	{
        }
        return retval;
    }

	/// <summary>
	/// Chooses among five literal forms using the first token alone, with no predicates: a string
	/// or name, a number, or the true, false or none keyword. Each form puts one child tree under a
	/// nil root, which post-processing reduces to that node.
	/// </summary>
	[GrammarRule("literal")]
	private AstParserRuleReturnScope<CommonTree,CommonToken> literal()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken STRING2 = null;
		CommonToken UK_TRUE5 = null;
		CommonToken UK_FALSE6 = null;
		CommonToken UK_NONE7 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> name3 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> number4 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		CommonTree STRING2_tree=null;
		CommonTree UK_TRUE5_tree=null;
		CommonTree UK_FALSE6_tree=null;
		CommonTree UK_NONE7_tree=null;

    	try 
    	{
    	    // UcGrammar.g:107:2: ( ( STRING | name ) | number | UK_TRUE | UK_FALSE | UK_NONE )
    	    int alt44 = 5;
    	    try { DebugEnterDecision(44, false);
    	    // Token types 85 and 112 select the number alternative, and 119 and 120 select the
    	    // string-or-name alternative. Any other unlisted token raises a NoViableAltException,
    	    // or only sets state.failed while backtracking.
    	    switch ( input.LA(1) ) 
    	    {
    	    case 85:
    	    case 112:
    	    	{
    	        alt44 = 2;
    	        }
    	        break;
    	    case 120:
    	    case 119:
    	    	{
    	        alt44 = 1;
    	        }
    	        break;
    	    case UK_TRUE:
    	    	{
    	        alt44 = 3;
    	        }
    	        break;
    	    case UK_FALSE:
    	    	{
    	        alt44 = 4;
    	        }
    	        break;
    	    case UK_NONE:
    	    	{
    	        alt44 = 5;
    	        }
    	        break;
    		default:
    		    // No exception is thrown while backtracking; setting state.failed lets the caller
    		    // try another path cheaply.
    		    if (state.backtracking > 0) {state.failed = true; return retval;}
    		    NoViableAltException nvae44 =
    		        new NoViableAltException("", 167, 0, input, 1);

    		    DebugRecognitionException(nvae44);
    		    throw nvae44;
    	    }

    	    } finally {DebugExitDecision(44);}
    	    switch (alt44) 
    	    {
    	        case 1 :
    	            DebugEnterAlt(1);
    	            // UcGrammar.g:107:4: ( STRING | name )
    	            {
    	            root_0 = (CommonTree)adaptor.Nil();

    	            int alt43 = 2;
    	            try { DebugEnterSubRule(43);
    	            try { DebugEnterDecision(43, false);
    	            // Inside the first alternative, a STRING token is matched directly while a
    	            // SQUOTE token hands control to name(); any other token fails here.
    	            int LA43_1 = input.LA(1);

    	            if ( (LA43_1 == STRING) )
    	            {
    	                alt43 = 1;
    	            }
    	            else if ( (LA43_1 == SQUOTE) )
    	            {
    	                alt43 = 2;
    	            }
    	            else 
    	            {
    	                if (state.backtracking > 0) {state.failed = true; return retval;}
    	                NoViableAltException nvae43 =
    	                    new NoViableAltException("", 166, 0, input, 1);

    	                DebugRecognitionException(nvae43);
    	                throw nvae43;
    	            }
    	            } finally {DebugExitDecision(43);}
    	            switch (alt43) 
    	            {
    	                case 1 :
    	                    DebugEnterAlt(1);
    	                    // UcGrammar.g:107:6: STRING
    	                    {
    	                    	DebugLocation(107, 6);
    	                    	// Match consumes the STRING token. If the match fails during
    	                    	// backtracking, state.failed is set and the method returns.
    	                    	STRING2=(CommonToken)Match(input,STRING,Follow._STRING_in_literal7730); if (state.failed) return retval;
    	                    	if ( state.backtracking == 0 )
    	                    	{STRING2_tree = (CommonTree)adaptor.Create(STRING2);
    	                    		adaptor.AddChild(root_0, STRING2_tree);
    	                    	}

    	                    }
    	                    break;
    	                case 2 :
    	                    DebugEnterAlt(2);
    	                    // UcGrammar.g:107:15: name
    	                    {
    	                    	DebugLocation(107, 15);
    	                    	PushFollow(Follow._name_in_literal7736);
    	                    	// name() parses from the SQUOTE token on, and its subtree is added
    	                    	// unchanged.
    	                    	name3 = name();
    	                    	PopFollow();

    	                    	if (state.failed) return retval;
    	                    	if ( state.backtracking == 0 ) adaptor.AddChild(root_0, name3.Tree);

    	                    }
    	                    break;

    	            }
    	            } finally {DebugExitSubRule(43);}


    	            }
    	            break;
    	        case 2 :
    	            DebugEnterAlt(2);
    	            // UcGrammar.g:108:4: number
    	            {
    	            	DebugLocation(108, 4);
    	            	root_0 = (CommonTree)adaptor.Nil();

    	            	DebugLocation(108, 4);
    	            	PushFollow(Follow._number_in_literal7746);
    	            	// number() accepts INTEGER or REAL, and its tree is added as the only
    	            	// child.
    	            	number4 = number();
    	            	PopFollow();

    	            	if (state.failed) return retval;
    	            	if ( state.backtracking == 0 ) adaptor.AddChild(root_0, number4.Tree);

    	            }
    	            break;
    	        case 3 :
    	            DebugEnterAlt(3);
    	            // UcGrammar.g:109:4: UK_TRUE
    	            {
    	            	DebugLocation(109, 4);
    	            	root_0 = (CommonTree)adaptor.Nil();

    	            	DebugLocation(109, 11);
    	            	// The keyword token itself becomes the literal's tree; the UK_FALSE and
    	            	// UK_NONE branches below follow the same pattern.
    	            	UK_TRUE5=(CommonToken)Match(input,UK_TRUE,Follow._UK_TRUE_in_literal7752); if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{UK_TRUE5_tree = (CommonTree)adaptor.Create(UK_TRUE5);
    	            		adaptor.AddChild(root_0, UK_TRUE5_tree);
    	            	}

    	            }
    	            break;
    	        case 4 :
    	            DebugEnterAlt(4);
    	            // UcGrammar.g:110:4: UK_FALSE
    	            {
    	            	DebugLocation(110, 4);
    	            	root_0 = (CommonTree)adaptor.Nil();

    	            	DebugLocation(110, 13);
    	            	UK_FALSE6=(CommonToken)Match(input,UK_FALSE,Follow._UK_FALSE_in_literal7756); if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{UK_FALSE6_tree = (CommonTree)adaptor.Create(UK_FALSE6);
    	            		adaptor.AddChild(root_0, UK_FALSE6_tree);
    	            	}

    	            }
    	            break;
    	        case 5 :
    	            DebugEnterAlt(5);
    	            // UcGrammar.g:111:4: UK_NONE
    	            {
    	            	DebugLocation(111, 4);
    	            	root_0 = (CommonTree)adaptor.Nil();

    	            	DebugLocation(111, 12);
    	            	UK_NONE7=(CommonToken)Match(input,UK_NONE,Follow._UK_NONE_in_literal7762); if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{UK_NONE7_tree = (CommonTree)adaptor.Create(UK_NONE7);
    	            		adaptor.AddChild(root_0, UK_NONE7_tree);
    	            	}

    	            }
    	            break;

    	    }
    		// For single-token alternatives such as 5 or true, Start and Stop are the same token.
    		retval.Stop = (CommonToken)input.LT(-1);

    		if ( (state.backtracking == 0) )
    		{	retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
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

	/// <summary>
	/// Matches one token from the set INTEGER or REAL with no decision block, so 42 and 3.5 each
	/// become a single leaf node.
	/// </summary>
	[GrammarRule("number")]
	private AstParserRuleReturnScope<CommonTree,CommonToken> number()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken set8 = null;

    	try 
    	{
    	    // UcGrammar.g:114:2: ( INTEGER | REAL )
    	    DebugEnterAlt(1);
    	    {
    	    	DebugLocation(114, 2);
    	    	root_0 = (CommonTree)adaptor.Nil();

    	    	DebugLocation(114, 3);
    	    	set8 = (CommonToken)input.LT(1);
    	    	// Both token types are tested with LA(1) before anything is consumed, so a
    	    	// mismatch leaves the input in place for recovery.
    	    	if ( input.LA(1) == INTEGER || input.LA(1) == REAL ) 
    	    	{
    	    	    input.Consume();
    	    	    if ( state.backtracking == 0 )
    	    	    {
    	    	    	adaptor.AddChild(root_0, (CommonTree)adaptor.Create(set8));
    	    	    }
    	    	    // Clearing errorRecovery after a successful match turns error reporting back
    	    	    // on if it was held back while recovering from an earlier error. failed is
    	    	    // cleared because this match succeeded.
    	    	    state.errorRecovery = false;
    	    	    state.failed = false;
    	    	}
    	    	else 
    	    	{
    	    	    if (state.backtracking > 0) {state.failed = true; return retval;}
    	    	    // Raised when the token is neither INTEGER nor REAL. At backtracking zero the
    	    	    // catch below turns it into an error node.
    	    	    MismatchedSetException mse = new MismatchedSetException(null,input);
    	    	    DebugRecognitionException(mse);
    	    	    throw mse;
    	    	}


    	    }

    		retval.Stop = (CommonToken)input.LT(-1);

    		if ( (state.backtracking == 0) )
    		{	retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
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

	/// <summary>
	/// Parses a type reference: class&lt;qid&gt;, array&lt;varType&gt;, delegate&lt;varType&gt;, a
	/// plain qualified name, or a keyword type. The angle brackets are matched but left out of the
	/// tree, and the opening keyword becomes the root above the element type. For example,
	/// class&lt;Engine.Actor&gt; gives ^(AST_CLASSTYPE ^(AST_QID ...)).
	/// </summary>
	[GrammarRule("typename")]
	private AstParserRuleReturnScope<CommonTree,CommonToken> typename()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken UK_CLASS9 = null;
		CommonToken LT10 = null;
		CommonToken GT12 = null;
		CommonToken UK_ARRAY13 = null;
		CommonToken LT14 = null;
		CommonToken GT16 = null;
		CommonToken UK_DELEGATE17 = null;
		CommonToken LT18 = null;
		CommonToken GT20 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> qid11 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> varType15 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> varType19 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> qid21 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> keywordType22 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> qid23 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		CommonTree UK_CLASS9_tree=null;
		CommonTree LT10_tree=null;
		CommonTree GT12_tree=null;
		CommonTree UK_ARRAY13_tree=null;
		CommonTree LT14_tree=null;
		CommonTree GT16_tree=null;
		CommonTree UK_DELEGATE17_tree=null;
		CommonTree LT18_tree=null;
		CommonTree GT20_tree=null;

    	try 
    	{
    	    // UcGrammar.g:118:2: ( UK_CLASS LT qid GT -> ^( AST_CLASSTYPE[$UK_CLASS] qid ) | UK_ARRAY LT varType GT -> ^( AST_DYNARRAY[$UK_ARRAY] varType ) | UK_DELEGATE LT varType GT -> ^( UK_DELEGATE varType ) | qid | keywordType | qid )
    	    int alt45 = 6;
    	    try { DebugEnterDecision(45, false);
    	    // The choice uses the first token, in two cases also the second, and syntactic
    	    // predicates that trial-parse an alternative in backtracking mode without building
    	    // trees.
    	    switch ( input.LA(1) ) 
    	    {
    	    case UK_CLASS:
    	    	{
    	        // class followed by LT, with predicate 56 passing, is a class type. Otherwise
    	        // class is tried as a qualified name through predicate 59, and alternative 6
    	        // parses it as a qid with no predicate check.
    	        int LA45_1 = input.LA(2);

    	        if ( (LA45_1 == LT) && (EvaluatePredicate(synpred56_UcGrammar_fragment)) )
    	        {
    	            alt45 = 1;
    	        }
    	        else if ( (EvaluatePredicate(synpred59_UcGrammar_fragment)) )
    	        {
    	            alt45 = 4;
    	        }
    	        else 
    	        {
    	            alt45 = 6;
    	        }
    	        }
    	        break;
    	    case UK_ARRAY:
    	    	{
    	        // array has no fallback: it must pass predicate 57 for the array<varType> form, or
    	        // parsing fails.
    	        if ( (EvaluatePredicate(synpred57_UcGrammar_fragment)) )
    	        {
    	            alt45 = 2;
    	        }
    	        else 
    	        {
    	            if (state.backtracking > 0) {state.failed = true; return retval;}
    	            NoViableAltException nvae45a =
    	                new NoViableAltException("", 168, 0, input, 1);

    	            DebugRecognitionException(nvae45a);
    	            throw nvae45a;
    	        }
    	        }
    	        break;
    	    case UK_DELEGATE:
    	    	{
    	        // delegate is tried in the same order as class: delegate<varType> first, then qid
    	        // through a predicate, then qid with no check.
    	        int LA45_14 = input.LA(2);

    	        if ( (LA45_14 == LT) && (EvaluatePredicate(synpred58_UcGrammar_fragment)) )
    	        {
    	            alt45 = 3;
    	        }
    	        else if ( (EvaluatePredicate(synpred59_UcGrammar_fragment)) )
    	        {
    	            alt45 = 4;
    	        }
    	        else 
    	        {
    	            alt45 = 6;
    	        }
    	        }
    	        break;
    	    case UK_INTERFACE:
    	    case UK_STRING:
    	    	{
    	        int LA45_15 = input.LA(2);

    	        // For interface and string a qualified name is tried before a keyword type, so
    	        // when both predicates would pass, the qid reading wins.
    	        if ( (EvaluatePredicate(synpred59_UcGrammar_fragment)) )
    	        {
    	            alt45 = 4;
    	        }
    	        else if ( (EvaluatePredicate(synpred60_UcGrammar_fragment)) )
    	        {
    	            alt45 = 5;
    	        }
    	        else 
    	        {
    	            alt45 = 6;
    	        }
    	        }
    	        break;
    	    // These tokens, keywords (some given only by number) and IDENTIFIER, can start only a
    	    // qualified name here: predicate 59 chooses alternative 4, and failing that,
    	    // alternative 6 also parses a qid.
    	    case UK_CONST:
    	    case 132:
    	    case UK_DEFAULT:
    	    case 137:
    	    case 140:
    	    case 143:
    	    case UK_FUNCTION:
    	    case UK_GOTO:
    	    case 154:
    	    case 161:
    	    case UK_SWITCH:
    	    case UK_STATE:
    	    case UK_STATIC:
    	    case IDENTIFIER:
    	    	{
    	        int LA45_16 = input.LA(2);

    	        if ( (EvaluatePredicate(synpred59_UcGrammar_fragment)) )
    	        {
    	            alt45 = 4;
    	        }
    	        else 
    	        {
    	            alt45 = 6;
    	        }
    	        }
    	        break;
    	    case UK_BOOL:
    	    case UK_BYTE:
    	    case UK_FLOAT:
    	    case UK_INT:
    	    	{
    	        // bool, byte, float and int can only be keyword types; if predicate 60 fails the
    	        // input is rejected.
    	        if ( (EvaluatePredicate(synpred60_UcGrammar_fragment)) )
    	        {
    	            alt45 = 5;
    	        }
    	        else 
    	        {
    	            if (state.backtracking > 0) {state.failed = true; return retval;}
    	            NoViableAltException nvae45b =
    	                new NoViableAltException("", 168, 0, input, 1);

    	            DebugRecognitionException(nvae45b);
    	            throw nvae45b;
    	        }
    	        }
    	        break;
    		default:
    		    // Any first token not listed above cannot begin a type name.
    		    if (state.backtracking > 0) {state.failed = true; return retval;}
    		    NoViableAltException nvae45 =
    		        new NoViableAltException("", 168, 0, input, 1);

    		    DebugRecognitionException(nvae45);
    		    throw nvae45;
    	    }

    	    } finally {DebugExitDecision(45);}
    	    switch (alt45) 
    	    {
    	        case 1 :
    	            DebugEnterAlt(1);
    	            // UcGrammar.g:118:4: UK_CLASS LT qid GT
    	            {
    	            	DebugLocation(118, 4);
    	            	root_0 = (CommonTree)adaptor.Nil();

    	            	DebugLocation(118, 13);
    	            	UK_CLASS9=(CommonToken)Match(input,UK_CLASS,Follow._UK_CLASS_in_typename7796); if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{UK_CLASS9_tree = (CommonTree)adaptor.Create(AST_CLASSTYPE, UK_CLASS9);
    	            		root_0 = (CommonTree)adaptor.BecomeRoot(UK_CLASS9_tree, root_0);
    	            	}
    	            	DebugLocation(118, 32);
    	            	// LT is matched for syntax only; no node is created for it, nor for the
    	            	// closing GT.
    	            	LT10=(CommonToken)Match(input,LT,Follow._LT_in_typename7802); if (state.failed) return retval;
    	            	DebugLocation(118, 34);
    	            	PushFollow(Follow._qid_in_typename7805);
    	            	qid11 = qid();
    	            	PopFollow();

    	            	if (state.failed) return retval;
    	            	// The qid tree, an AST_QID node, becomes the only child of AST_CLASSTYPE.
    	            	if ( state.backtracking == 0 ) adaptor.AddChild(root_0, qid11.Tree);
    	            	DebugLocation(118, 40);
    	            	GT12=(CommonToken)Match(input,GT,Follow._GT_in_typename7807); if (state.failed) return retval;

    	            }
    	            break;
    	        case 2 :
    	            DebugEnterAlt(2);
    	            // UcGrammar.g:119:4: UK_ARRAY LT varType GT
    	            {
    	            	DebugLocation(119, 4);
    	            	root_0 = (CommonTree)adaptor.Nil();

    	            	DebugLocation(119, 13);
    	            	UK_ARRAY13=(CommonToken)Match(input,UK_ARRAY,Follow._UK_ARRAY_in_typename7821); if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{UK_ARRAY13_tree = (CommonTree)adaptor.Create(AST_DYNARRAY, UK_ARRAY13);
    	            		root_0 = (CommonTree)adaptor.BecomeRoot(UK_ARRAY13_tree, root_0);
    	            	}
    	            	DebugLocation(119, 32);
    	            	LT14=(CommonToken)Match(input,LT,Follow._LT_in_typename7827); if (state.failed) return retval;
    	            	DebugLocation(119, 34);
    	            	PushFollow(Follow._varType_in_typename7830);
    	            	varType15 = varType();
    	            	PopFollow();

    	            	if (state.failed) return retval;
    	            	if ( state.backtracking == 0 ) adaptor.AddChild(root_0, varType15.Tree);
    	            	DebugLocation(119, 42);
    	            	GT16=(CommonToken)Match(input,GT,Follow._GT_in_typename7832); if (state.failed) return retval;

    	            }
    	            break;
    	        case 3 :
    	            DebugEnterAlt(3);
    	            // UcGrammar.g:120:4: UK_DELEGATE LT varType GT
    	            {
    	            	DebugLocation(120, 4);
    	            	root_0 = (CommonTree)adaptor.Nil();

    	            	DebugLocation(120, 17);
    	            	UK_DELEGATE17=(CommonToken)Match(input,UK_DELEGATE,Follow._UK_DELEGATE_in_typename7846); if (state.failed) return retval;
    	            	if ( state.backtracking == 0 )
    	            	{UK_DELEGATE17_tree = (CommonTree)adaptor.Create(UK_DELEGATE17);
    	            		root_0 = (CommonTree)adaptor.BecomeRoot(UK_DELEGATE17_tree, root_0);
    	            	}
    	            	DebugLocation(120, 36);
    	            	LT18=(CommonToken)Match(input,LT,Follow._LT_in_typename7849); if (state.failed) return retval;
    	            	DebugLocation(120, 38);
    	            	PushFollow(Follow._varType_in_typename7852);
    	            	varType19 = varType();
    	            	PopFollow();

    	            	if (state.failed) return retval;
    	            	if ( state.backtracking == 0 ) adaptor.AddChild(root_0, varType19.Tree);
    	            	DebugLocation(120, 46);
    	            	GT20=(CommonToken)Match(input,GT,Follow._GT_in_typename7854); if (state.failed) return retval;

    	            }
    	            break;
    	        case 4 :
    	            DebugEnterAlt(4);
    	            // UcGrammar.g:121:4: qid
    	            {
    	            	DebugLocation(121, 4);
    	            	root_0 = (CommonTree)adaptor.Nil();

    	            	DebugLocation(121, 7);
    	            	PushFollow(Follow._qid_in_typename7868);
    	            	// Alternatives 4 and 6 build the same tree; they differ only in how the
    	            	// decision above chose them.
    	            	qid21 = qid();
    	            	PopFollow();

    	            	if (state.failed) return retval;
    	            	if ( state.backtracking == 0 ) adaptor.AddChild(root_0, qid21.Tree);

    	            }
    	            break;
    	        case 5 :
    	            DebugEnterAlt(5);
    	            // UcGrammar.g:122:4: keywordType
    	            {
    	            	DebugLocation(122, 4);
    	            	root_0 = (CommonTree)adaptor.Nil();

    	            	DebugLocation(122, 13);
    	            	PushFollow(Follow._keywordType_in_typename7879);
    	            	// keywordType's tree is added as the only child.
    	            	keywordType22 = keywordType();
    	            	PopFollow();

    	            	if (state.failed) return retval;
    	            	if ( state.backtracking == 0 ) adaptor.AddChild(root_0, keywordType22.Tree);

    	            }
    	            break;
    	        case 6 :
    	            DebugEnterAlt(6);
    	            // UcGrammar.g:123:4: qid
    	            {
    	            	DebugLocation(123, 4);
    	            	root_0 = (CommonTree)adaptor.Nil();

    	            	DebugLocation(123, 7);
    	            	PushFollow(Follow._qid_in_typename7884);
    	            	qid23 = qid();
    	            	PopFollow();

    	            	if (state.failed) return retval;
    	            	if ( state.backtracking == 0 ) adaptor.AddChild(root_0, qid23.Tree);

    	            }
    	            break;

    	    }
    		// Stop is the closing GT for the bracketed forms, or the last name token for a plain
    		// qid.
    		retval.Stop = (CommonToken)input.LT(-1);

    		if ( (state.backtracking == 0) )
    		{	retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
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
        // While backtracking, Tree stays null and only the span fields may be filled. Otherwise it
        // holds the built type or an error node.
        return retval;
    }
}
}
