/*
 * Two parser rules, each of which recognizes exactly one operator token and returns it as a small
 * syntax tree. ep_prefix_operator looks at one token to pick one of three alternatives. MINUS,
 * NOT, PLUS and TILDE become plain leaf nodes, while INC and DEC become AST_PREINC and AST_PREDEC
 * nodes. ep_operator accepts any token whose type falls in a fixed set of single values and
 * ranges. Both rules share the parser state. During backtracking they build no tree and report a
 * mismatch only through state.failed; otherwise a mismatch throws and is reported, recovered and
 * replaced by an error node.
 */
using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;

using Antlr.Runtime.Tree;
using CommonTree = Antlr.Runtime.Tree.CommonTree;

using Antlr.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
public partial class UcGrammarParser : AntlrParser
{
    [GrammarRule("ep_prefix_operator")]
    private AstParserRuleReturnScope<CommonTree,CommonToken> ep_prefix_operator()
    {   
        // Start is taken from the first lookahead token before anything is consumed, so both the
        // token boundaries and any error node begin at the operator.
        AstParserRuleReturnScope<CommonTree,CommonToken> retval = new AstParserRuleReturnScope<CommonTree,CommonToken>();
        retval.Start = (CommonToken)input.LT(1);


    	CommonTree root_0 = null;
    	CommonToken set79=null;
    	CommonToken INC80=null;
    	CommonToken DEC81=null;

    	CommonTree set79_tree=null;
    	CommonTree INC80_tree=null;
    	CommonTree DEC81_tree=null;

        try { DebugEnterRule(GrammarFileName, "ep_prefix_operator");
        DebugLocation(402, 4);
        try 
    	{
    	    	int alt121 = 3;
    	    	try { DebugEnterDecision(121, decisionCanBacktrack[121]);
    	    	// One token of lookahead chooses the alternative. For example, a leading INC
    	    	// selects alternative 2, while MINUS, NOT, PLUS or TILDE all share alternative 1.
    	    	switch (input.LA(1)) 
    	    	{
    	    	case MINUS:
    	    	case NOT:
    	    	case PLUS:
    	    	case TILDE:
    	    		{
    	    	    alt121 = 1;
    	    	    }
    	    	    break;
    	    	case INC:
    	    		{
    	    	    alt121 = 2;
    	    	    }
    	    	    break;
    	    	case DEC:
    	    		{
    	    	    alt121 = 3;
    	    	    }
    	    	    break;
    		    default:
    		        // While backtracking, a mismatch sets state.failed and returns without
    		        // throwing, so the caller can try another path with no error reported.
    		        if (state.backtracking > 0) {state.failed = true; return retval;}
    		        NoViableAltException nvae_d121s0 =
    		            new NoViableAltException("", 121, 0, input, 1);

    		        DebugRecognitionException(nvae_d121s0);
    		        throw nvae_d121s0;
    	    	}

    	    	} finally { DebugExitDecision(121); }
    	    	switch (alt121) 
    	    	{
    	    	    case 1 :
    	    	        DebugEnterAlt(1);
    	    	        {
    	    	        	DebugLocation(402, 6);
    	    	        	root_0 = (CommonTree)adaptor.Nil();
    	    	        	DebugLocation(403, 6);
    	    	        	set79=(CommonToken)input.LT(1);
    	    	        	// This repeats the test from the decision switch, which chose
    	    	        	// alternative 1 only for these four token types, so in normal flow
    	    	        	// this branch matches.
    	    	        	if (input.LA(1) == MINUS || input.LA(1) == NOT || input.LA(1) == PLUS || input.LA(1) == TILDE) 
    	    	        	{
    	    	        	    input.Consume();
    	    	        	    // The tree is built only outside backtracking; the token becomes a
    	    	        	    // child of the nil root, so its original token type is kept.
    	    	        	    if (state.backtracking == 0) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(set79));
    	    	        	    // Clearing errorRecovery after a successful match allows later
    	    	        	    // errors to be reported again.
    	    	        	    state.errorRecovery = false;state.failed = false;
    	    	        	}
    	    	        	else 
    	    	        	{
    	    	        	    if (state.backtracking > 0) {state.failed = true; return retval;}
    	    	        	    MismatchedSetException mse = new MismatchedSetException(null,input);
    	    	        	    DebugRecognitionException(mse);
    	    	        	    throw mse;
    	    	        	}


    	    	        }
    	    	        break;
    	    	    case 2 :
    	    	        DebugEnterAlt(2);
    	    	        {
    	    	        	DebugLocation(408, 6);
    	    	        	root_0 = (CommonTree)adaptor.Nil();
    	    	        	DebugLocation(409, 6);
    	    	        	// Match consumes INC or records a failure, and the state.failed check
    	    	        	// returns before any tree work in that case.
    	    	        	INC80=(CommonToken)Match(input,INC,Follow._INC_in_ep_prefix_operator5895); if (state.failed) return retval; 
    	    	        	if (state.backtracking == 0)
    	    	        	{INC80_tree = (CommonTree)adaptor.Create(AST_PREINC, INC80);
    	    	        		root_0 = (CommonTree)adaptor.BecomeRoot(INC80_tree, root_0);
    	    	        	}

    	    	        }
    	    	        break;
    	    	    case 3 :
    	    	        DebugEnterAlt(3);
    	    	        {
    	    	        	DebugLocation(414, 6);
    	    	        	root_0 = (CommonTree)adaptor.Nil();
    	    	        	DebugLocation(415, 6);
    	    	        	DEC81=(CommonToken)Match(input,DEC,Follow._DEC_in_ep_prefix_operator5904); if (state.failed) return retval; 
    	    	        	if (state.backtracking == 0)
    	    	        	{DEC81_tree = (CommonTree)adaptor.Create(AST_PREDEC, DEC81);
    	    	        		root_0 = (CommonTree)adaptor.BecomeRoot(DEC81_tree, root_0);
    	    	        	}

    	    	        }
    	    	        break;

    	    	}

    	    	DebugLocation(422, 4);
    	    	// LT(-1) is the last consumed token, so Start to Stop spans exactly the one
    	    	// operator token.
    	    	retval.Stop = (CommonToken)input.LT(-1);
    	    	if (state.backtracking == 0)
    	    	{
    	    	  	// RulePostProcessing collapses the nil root, so the returned tree is the
    	    	  	// operator node itself rather than a nil list wrapping it.
    	    	  	retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    	    		adaptor.SetTokenBoundaries(retval.Tree, (CommonToken)retval.Start, (CommonToken)retval.Stop);
    	    	}

        }
        catch (RecognitionException re) 
    	{
    	    // Errors reach here only outside backtracking. The error is reported, Recover
    	    // resynchronizes the input, and an error node spanning from Start to the last consumed
    	    // token replaces the tree.
    	    ReportError(re);
    	    Recover(input,re);
    		retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken)retval.Start, input.LT(-1), re);
    	    
        }
        finally 
    	{
            // Because TraceOut is in finally, it runs on success, on the early backtracking return
            // and when an exception propagates.
            TraceOut("ep_prefix_operator", 58);
        }
        DebugLocation(424, 4);
        } finally { DebugExitRule(GrammarFileName, "ep_prefix_operator"); }
        return retval;

    }
    // $ANTLR end "ep_prefix_operator"

    [GrammarRule("ep_operator")]
    private AstParserRuleReturnScope<CommonTree,CommonToken> ep_operator()
    {   
        AstParserRuleReturnScope<CommonTree,CommonToken> retval = new AstParserRuleReturnScope<CommonTree,CommonToken>();
        retval.Start = (CommonToken)input.LT(1);


    	CommonTree root_0 = null;
    	CommonToken set82=null;

    	CommonTree set82_tree=null;

        try 
    	{
    	    DebugEnterRule(GrammarFileName, "ep_operator");
    	    DebugLocation(722, 4);
    	    try 
    	    {
    	    	{
    	    		DebugLocation(722, 4);
    	    		root_0 = (CommonTree)adaptor.Nil();
    	    		DebugLocation(722, 38);
    	    		// The token is captured before the set test so that, once consumed, it can
    	    		// still be turned into the tree node.
    	    		set82=(CommonToken)input.LT(1);
    	    		// The ranges here rely on the declared token-type ordering, so renumbering tokens
    	    		// silently changes which operators this set accepts.
    	    		if ((input.LA(1) >= AND && input.LA(1) <= ANDEQ) || input.LA(1) == APPROXEQ || input.LA(1) == ATSIGN || (input.LA(1) >= BITAND && input.LA(1) <= COLON) || input.LA(1) == DCARET || (input.LA(1) >= DIVEQ && input.LA(1) <= DIVIDE) || input.LA(1) == DOLLAR || (input.LA(1) >= EQ && input.LA(1) <= EQEQ) || (input.LA(1) >= GE && input.LA(1) <= GT) || input.LA(1) == LE || (input.LA(1) >= LSHIFT && input.LA(1) <= NEQ) || (input.LA(1) >= OR && input.LA(1) <= QUES) || (input.LA(1) >= RRSHIFT && input.LA(1) <= RSHIFTEQ) || (input.LA(1) >= TIMES && input.LA(1) <= TIMESEQ) || input.LA(1) == UK_CLOCKWISEFROM || input.LA(1) == UK_CROSS || input.LA(1) == UK_DOT || input.LA(1) == XOREQ) 
    	    		{
    	    		    input.Consume();
    	    		    // The accepted operator becomes a single leaf whose token type is
    	    		    // unchanged, so later consumers tell operators apart by that type.
    	    		    if (state.backtracking == 0) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(set82));
    	    		    state.errorRecovery = false;state.failed = false;
    	    		}
    	    		else 
    	    		{
    	    		    // As in the prefix rule, a speculative parse fails quietly here instead of
    	    		    // throwing.
    	    		    if (state.backtracking > 0) {state.failed = true; return retval;}
    	    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    	    		    DebugRecognitionException(mse);
    	    		    throw mse;
    	    		}


    	    	}

    	    	DebugLocation(841, 4);
    	    	retval.Stop = (CommonToken)input.LT(-1);
    	    	if (state.backtracking == 0)
    	    	{
    	    	  	// As in the prefix rule, the nil root collapses to the single operator node,
    	    	  	// whose boundaries are then set to that token.
    	    	  	retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    	    		adaptor.SetTokenBoundaries(retval.Tree, (CommonToken)retval.Start, (CommonToken)retval.Stop);
    	    	}
    	    }
    		catch (RecognitionException re)
    		{
    			ReportError(re);
    			Recover(input,re);
    	// A failed set match is replaced by an error node, so the caller still receives a tree
    	// covering the tokens examined.
    	retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken) retval.Start, input.LT(-1), re);
    		}
    		finally 
    		{
            // Tracing is in finally, so it runs whether the rule matched, failed while
            // backtracking or threw.
            TraceOut("ep_operator", 63);
    		}
    	DebugLocation(842, 4);
    	} finally { DebugExitRule(GrammarFileName, "ep_operator"); }
    	return retval;

    }
    // $ANTLR end "ep_operator"
}
}
