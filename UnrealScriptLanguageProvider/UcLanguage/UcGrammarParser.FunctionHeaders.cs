/*
 * Parses the header parts of an UnrealScript function declaration into AST fragments: the function
 * kind keyword, one modifier or name item, an operator symbol used as a function name, and the
 * parenthesized parameter list. Each rule records its first token, picks an alternative from the
 * next token (with a syntactic predicate where an operator word could also begin a type), matches
 * tokens, and builds tree nodes only when state.backtracking is zero. During backtracking a
 * mismatch sets state.failed and returns quietly. Otherwise a RecognitionException is caught in
 * the rule, reported, recovered from and replaced by an error node. functionModifierOrName
 * delegates to operatorName and typename, and functionParameterList delegates to
 * functionParameters and then passes its finished tree to CheckFunctionDocCommentUsage.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Diagnostics;
using Antlr.Runtime;
using TokenStreamRewriteEngine = Antlr.Runtime.TokenRewriteStream;
using Hashtable = System.Collections.Hashtable;
using Antlr.Runtime.Tree;
using ANTLR = Antlr.Runtime;
using IList = System.Collections.IList;
using ArrayList = System.Collections.ArrayList;
using DebuggerNonUserCodeAttribute = System.Diagnostics.DebuggerNonUserCodeAttribute;
using Antlr.VisualStudio.Package;

namespace  VelraVik.UnrealScriptLanguageProvider.UcLanguage 
{
public partial class  UcGrammarParser : AntlrParser
{
    /// <summary>
    /// Recognizes one function kind keyword. Plain function, event and delegate keep their own
    /// token type in the tree. Operator, preoperator and postoperator are retyped to AST_OPERATOR,
    /// so later code can treat all three alike and check the node's token text to tell them apart.
    /// </summary>
    [GrammarRule("functionKind")]
    protected AstParserRuleReturnScope<CommonTree, CommonToken> functionKind()
    {
    	AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
    	// Start is taken before anything is consumed, so SetTokenBoundaries and ErrorNode can span
    	// exactly the tokens this call covered.
    	retval.Start = (CommonToken)input.LT(1);

    	CommonTree root_0 = null;

    	CommonToken UK_FUNCTION107 = null;
    	CommonToken UK_EVENT108 = null;
    	CommonToken UK_DELEGATE109 = null;
    	CommonToken UK_OPERATOR110 = null;
    	CommonToken LPAREN111 = null;
    	CommonToken INTEGER112 = null;
    	CommonToken RPAREN113 = null;
    	CommonToken UK_PREOPERATOR114 = null;
    	CommonToken UK_POSTOPERATOR115 = null;

    	CommonTree UK_FUNCTION107_tree=null;
    	CommonTree UK_EVENT108_tree=null;
    	CommonTree UK_DELEGATE109_tree=null;
    	CommonTree UK_OPERATOR110_tree=null;
    	CommonTree UK_PREOPERATOR114_tree=null;
    	CommonTree UK_POSTOPERATOR115_tree=null;

    	try 
    	{
    		// UnrealScript.g:111:2: ( UK_FUNCTION | UK_EVENT | UK_DELEGATE | UK_OPERATOR LPAREN INTEGER RPAREN | UK_PREOPERATOR | UK_POSTOPERATOR )
    		int alt6 = 6;
    		// One token of lookahead is enough here because each of the six alternatives begins
    		// with a different keyword.
    		switch ( input.LA(1) ) 
    		{
    		case UK_FUNCTION:
    			{
    			alt6 = 1;
    			}
    			break;
    		case UK_EVENT:
    			{
    			alt6 = 2;
    			}
    			break;
    		case UK_DELEGATE:
    			{
    			alt6 = 3;
    			}
    			break;
    		case UK_OPERATOR:
    			{
    			alt6 = 4;
    			}
    			break;
    		case UK_PREOPERATOR:
    			{
    			alt6 = 5;
    			}
    			break;
    		case UK_POSTOPERATOR:
    			{
    			alt6 = 6;
    			}
    			break;
    			default:
    			    // While backtracking, a predicate is only probing, so the rule signals failure
    			    // through state.failed instead of throwing and reporting an error.
    			    if (state.backtracking > 0) {state.failed = true; return retval;}
    			    NoViableAltException nvae_d6s0 =
    			        new NoViableAltException("", 75, 0, input, 1);

    			    throw nvae_d6s0;
    		}

    		switch (alt6) 
    		{
    		    case 1 :
    		        // UnrealScript.g:112:3: UK_FUNCTION
    		        {
    		        // Starts a nil root that collects this alternative's nodes. RulePostProcessing
    		        // later reduces a nil root with a single child to that child.
    		        root_0 = (CommonTree)adaptor.Nil();


    		        UK_FUNCTION107 = (CommonToken)Match(input,UK_FUNCTION,Follow._UK_FUNCTION_in_functionKind3779); if (state.failed) return retval;
    		        // Tree nodes are made only when not backtracking, so a speculative parse
    		        // consumes tokens but allocates no AST.
    		        if ( state.backtracking == 0 )
    		        {UK_FUNCTION107_tree = (CommonTree)adaptor.Create(UK_FUNCTION107);
    			adaptor.AddChild(root_0, UK_FUNCTION107_tree);
    			}

    		        }
    		        break;
    		    case 2 :
    		        // UnrealScript.g:113:3: UK_EVENT
    		        {
    		        root_0 = (CommonTree)adaptor.Nil();


    		        UK_EVENT108 = (CommonToken)Match(input,UK_EVENT,Follow._UK_EVENT_in_functionKind3784); if (state.failed) return retval;
    		        if ( state.backtracking == 0 )
    		        {UK_EVENT108_tree = (CommonTree)adaptor.Create(UK_EVENT108);
    			adaptor.AddChild(root_0, UK_EVENT108_tree);
    			}

    		        }
    		        break;
    		    case 3 :
    		        // UnrealScript.g:114:3: UK_DELEGATE
    		        {
    		        root_0 = (CommonTree)adaptor.Nil();


    		        UK_DELEGATE109 = (CommonToken)Match(input,UK_DELEGATE,Follow._UK_DELEGATE_in_functionKind3789); if (state.failed) return retval;
    		        if ( state.backtracking == 0 )
    		        {UK_DELEGATE109_tree = (CommonTree)adaptor.Create(UK_DELEGATE109);
    			adaptor.AddChild(root_0, UK_DELEGATE109_tree);
    			}

    		        }
    		        break;
    		    case 4 :
    		        // UnrealScript.g:115:3: UK_OPERATOR LPAREN INTEGER RPAREN
    		        {
    		        root_0 = (CommonTree)adaptor.Nil();


    		        UK_OPERATOR110 = (CommonToken)Match(input,UK_OPERATOR,Follow._UK_OPERATOR_in_functionKind3794); if (state.failed) return retval;
    		        // The keyword token is kept as the node's payload but retyped to AST_OPERATOR.
    		        if ( state.backtracking == 0 )
    		        {UK_OPERATOR110_tree = (CommonTree)adaptor.Create(AST_OPERATOR, UK_OPERATOR110);
    			adaptor.AddChild(root_0, UK_OPERATOR110_tree);
    			}

    		        // The parenthesized integer after the operator keyword is required but is
    		        // matched without building nodes. The resulting tree holds only the
    		        // AST_OPERATOR node, and the integer token is reachable only through the token
    		        // boundaries.
    		        LPAREN111 = (CommonToken)Match(input,LPAREN,Follow._LPAREN_in_functionKind3799); if (state.failed) return retval;
    		        INTEGER112 = (CommonToken)Match(input,INTEGER,Follow._INTEGER_in_functionKind3802); if (state.failed) return retval;
    		        RPAREN113 = (CommonToken)Match(input,RPAREN,Follow._RPAREN_in_functionKind3805); if (state.failed) return retval;

    		        }
    		        break;
    		    case 5 :
    		        // UnrealScript.g:116:3: UK_PREOPERATOR
    		        {
    		        root_0 = (CommonTree)adaptor.Nil();


    		        UK_PREOPERATOR114 = (CommonToken)Match(input,UK_PREOPERATOR,Follow._UK_PREOPERATOR_in_functionKind3811); if (state.failed) return retval;
    		        if ( state.backtracking == 0 )
    		        {UK_PREOPERATOR114_tree = (CommonTree)adaptor.Create(AST_OPERATOR, UK_PREOPERATOR114);
    			adaptor.AddChild(root_0, UK_PREOPERATOR114_tree);
    			}

    		        }
    		        break;
    		    case 6 :
    		        // UnrealScript.g:117:3: UK_POSTOPERATOR
    		        {
    		        root_0 = (CommonTree)adaptor.Nil();


    		        UK_POSTOPERATOR115 = (CommonToken)Match(input,UK_POSTOPERATOR,Follow._UK_POSTOPERATOR_in_functionKind3819); if (state.failed) return retval;
    		        if ( state.backtracking == 0 )
    		        {UK_POSTOPERATOR115_tree = (CommonTree)adaptor.Create(AST_OPERATOR, UK_POSTOPERATOR115);
    			adaptor.AddChild(root_0, UK_POSTOPERATOR115_tree);
    			}

    		        }
    		        break;

    		}
    		// LT(-1) is the last token consumed, so Start..Stop spans the whole matched header
    		// piece.
    		retval.Stop = (CommonToken)input.LT(-1);

    		if ( state.backtracking == 0 )
    		{		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
    		}
    	}

        	catch (RecognitionException e)
    	{

        	// Reports the error and resynchronizes the input. The returned tree becomes an error
        	// node covering Start through the last consumed token, so callers always get a
        	// non-null Tree outside backtracking.
        	ReportError(e);
            Recover(input,e);
            retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);
    	}
        finally 
    	{
        }
        return retval;

    }
    // $ANTLR end "functionKind"


    [GrammarRule("functionModifierOrName")]
    protected AstParserRuleReturnScope<CommonTree, CommonToken> functionModifierOrName()
    {
    	AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
    	retval.Start = (CommonToken)input.LT(1);

    	CommonTree root_0 = null;

    	CommonToken UK_NATIVE116 = null;
    	CommonToken LPAREN117 = null;
    	CommonToken INTEGER118 = null;
    	CommonToken RPAREN119 = null;
    	CommonToken UK_COERCE121 = null;
    	AstParserRuleReturnScope<CommonTree, CommonToken> operatorName120 = null;
    	AstParserRuleReturnScope<CommonTree, CommonToken> typename122 = null;

    	CommonTree UK_NATIVE116_tree=null;
    	CommonTree INTEGER118_tree=null;

    	try 
    	{
    		// UnrealScript.g:120:2: ( UK_NATIVE ( LPAREN INTEGER RPAREN )? | operatorName | ( UK_COERCE )? typename )
    		int alt10 = 3;
    		int LA10_0 = input.LA(1);

    		// Native is recognized directly. Its optional number is decided inside the first
    		// alternative.
    		if ( (LA10_0 == UK_NATIVE) )
    		{
    			alt10 = 1;
    		}
    		else if ( (LA10_0 == UK_CROSS || LA10_0 == UK_DOT) )
    		{
    			int LA10_2 = input.LA(2);
    			// UK_CROSS and UK_DOT can either be an operator name or start a type. The
    			// syntactic predicate tries operatorName speculatively, and only if that succeeds
    			// is alternative 2 chosen. Otherwise the token is parsed as a typename.
    			if ( (EvaluatePredicate(synpred23_UcGrammar_fragment)) )
    			{
    				alt10 = 2;
    			}
    			else
    			{
    				alt10 = 3;
    			}
    		}
    		else if ( (LA10_0 == IDENTIFIER || (LA10_0 >= UK_ARRAY && LA10_0 <= UK_BYTE) || LA10_0 == UK_CLASS || (LA10_0 >= UK_COERCE && LA10_0 <= UK_CONST) || LA10_0 == UK_DEFAULT || LA10_0 == UK_DELEGATE || LA10_0 == UK_EVENT || (LA10_0 >= UK_FILTEREDITORONLY && LA10_0 <= UK_FLOAT) || (LA10_0 >= UK_FUNCTION && LA10_0 <= UK_GOTO) || (LA10_0 >= UK_INT && LA10_0 <= UK_INTERFACE) || LA10_0 == 154 || LA10_0 == 161 || (LA10_0 >= UK_STATE && LA10_0 <= UK_STRING) || LA10_0 == UK_SWITCH) )
    		{
    			// These tokens can start a type name, including the keywords that can also appear
    			// as identifiers, so they go to the optional-coerce-plus-typename alternative.
    			alt10 = 3;
    		}
    		else if ( ((LA10_0 >= 4 && LA10_0 <= 5) || LA10_0 == 7 || LA10_0 == ATSIGN || (LA10_0 >= BITAND && LA10_0 <= CATEQ) || (LA10_0 >= DCARET && LA10_0 <= DEC) || (LA10_0 >= DIVEQ && LA10_0 <= DIVIDE) || LA10_0 == DOLLAR || (LA10_0 >= EQ && LA10_0 <= EQEQ) || (LA10_0 >= GE && LA10_0 <= GT) || LA10_0 == INC || LA10_0 == LE || (LA10_0 >= LSHIFT && LA10_0 <= NEQ) || LA10_0 == NOT || (LA10_0 >= OR && LA10_0 <= POWER) || (LA10_0 >= RRSHIFT && LA10_0 <= RSHIFTEQ) || (LA10_0 >= TILDE && LA10_0 <= TIMESEQ) || LA10_0 == UK_CLOCKWISEFROM || LA10_0 == XOREQ) && (EvaluatePredicate(synpred23_UcGrammar_fragment)) )
    		{
    			// Other operator symbols are accepted as operator names only if the predicate also
    			// succeeds. If it fails, control falls to the no-viable-alternative branch below.
    			alt10 = 2;
    		}
    		else
    		{
    		    if (state.backtracking > 0) {state.failed = true; return retval;}
    		    NoViableAltException nvae_d10s0 =
    		        new NoViableAltException("", 78, 0, input, 1);

    		    throw nvae_d10s0;
    		}

    		switch (alt10) 
    		{
    		    case 1 :
    		        // UnrealScript.g:121:3: UK_NATIVE ( LPAREN INTEGER RPAREN )?
    		        {
    		        root_0 = (CommonTree)adaptor.Nil();


    		        UK_NATIVE116 = (CommonToken)Match(input,UK_NATIVE,Follow._UK_NATIVE_in_functionModifierOrName3835); if (state.failed) return retval;
    		        if ( state.backtracking == 0 )
    		        {UK_NATIVE116_tree = (CommonTree)adaptor.Create(UK_NATIVE116);
    			// BecomeRoot makes the native keyword the parent, so an optional number becomes
    			// its child. For example, native(130) yields a native node with a single INTEGER
    			// child 130.
    			root_0 = (CommonTree)adaptor.BecomeRoot(UK_NATIVE116_tree, root_0);
    			}
    		        // UnrealScript.g:121:13: ( LPAREN INTEGER RPAREN )?
    		        int alt7 = 2;
    		        int LA7_0 = input.LA(1);

    		        // The parentheses are taken only when LPAREN is immediately followed by
    		        // INTEGER. A native followed by "(" and anything else leaves the "(" for the
    		        // caller, such as the parameter list.
    		        if ( (LA7_0 == LPAREN) )
    		        {
    		            int LA7_1 = input.LA(2);

    		            if ( (LA7_1 == INTEGER) )
    		            {
    		                alt7 = 1;
    		            }
    		        }
    		        switch (alt7) 
    		        {
    		            case 1 :
    		                // UnrealScript.g:121:14: LPAREN INTEGER RPAREN
    		                {
    		                LPAREN117 = (CommonToken)Match(input,LPAREN,Follow._LPAREN_in_functionModifierOrName3839); if (state.failed) return retval;
    		                INTEGER118 = (CommonToken)Match(input,INTEGER,Follow._INTEGER_in_functionModifierOrName3842); if (state.failed) return retval;
    		                if ( state.backtracking == 0 )
    		                {INTEGER118_tree = (CommonTree)adaptor.Create(INTEGER118);
    					adaptor.AddChild(root_0, INTEGER118_tree);
    					}
    		                RPAREN119 = (CommonToken)Match(input,RPAREN,Follow._RPAREN_in_functionModifierOrName3844); if (state.failed) return retval;
    		                if ( state.backtracking == 0 )
    		                {
    		                			// The opening and closing tokens are handed to the
    		                			// two-argument Match overload once both have been
    		                			// consumed, and only outside backtracking.
    		                			Match(LPAREN117, RPAREN119);
    		                		}

    		                }
    		                break;

    		        }


    		        }
    		        break;
    		    case 2 :
    		        // UnrealScript.g:127:3: operatorName
    		        {
    		        root_0 = (CommonTree)adaptor.Nil();


    		        // PushFollow records what may follow this sub-rule, so error recovery inside
    		        // operatorName can resynchronize on tokens valid after it. PopFollow must run
    		        // after the call returns, to keep the follow stack balanced.
    		        PushFollow(Follow._operatorName_in_functionModifierOrName3861);
    		        operatorName120 = operatorName();
    		        PopFollow();
    		        // A failed speculative sub-rule leaves its own Tree unset, so this check must
    		        // come before the tree is used.
    		        if (state.failed) return retval;
    		        if ( state.backtracking == 0 ) adaptor.AddChild(root_0, operatorName120.Tree);

    		        }
    		        break;
    		    case 3 :
    		        // UnrealScript.g:128:3: ( UK_COERCE )? typename
    		        {
    		        root_0 = (CommonTree)adaptor.Nil();


    		        // UnrealScript.g:128:3: ( UK_COERCE )?
    		        int alt8 = 2;
    		        int LA8_0 = input.LA(1);

    		        // Coerce is optional and is consumed without producing a node. The resulting
    		        // tree holds only the typename subtree, so the presence of coerce cannot be
    		        // read from this fragment's nodes.
    		        if ( (LA8_0 == UK_COERCE) )
    		        {
    		            alt8 = 1;
    		        }
    		        switch (alt8) 
    		        {
    		            case 1 :
    		                // UnrealScript.g:128:4: UK_COERCE
    		                {
    		                UK_COERCE121 = (CommonToken)Match(input,UK_COERCE,Follow._UK_COERCE_in_functionModifierOrName3866); if (state.failed) return retval;

    		                }
    		                break;

    		        }

    		        PushFollow(Follow._typename_in_functionModifierOrName3870);
    		        // Whatever AST typename builds is attached as the single child, and
    		        // post-processing then collapses the nil root onto it.
    		        typename122 = typename();
    		        PopFollow();
    		        if (state.failed) return retval;
    		        if ( state.backtracking == 0 ) adaptor.AddChild(root_0, typename122.Tree);

    		        }
    		        break;

    		}
    		retval.Stop = (CommonToken)input.LT(-1);

    		if ( state.backtracking == 0 )
    		{		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
    		}
    	}

        	catch (RecognitionException e)
    	{

        	ReportError(e);
            Recover(input,e);
            retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);
    	}
        finally 
    	{
        }
        return retval;

    }
    // $ANTLR end "functionModifierOrName"


    // $ANTLR start "operatorName"
    [GrammarRule("operatorName")]
    private AstParserRuleReturnScope<CommonTree, CommonToken> operatorName()
    {
    	// Accepts any single token from a fixed set of operator symbols and operator words
    	// (including cross, dot and clockwisefrom) and returns it as a one-node tree with its
    	// original token type.
    	AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
    	retval.Start = (CommonToken)input.LT(1);

    	CommonTree root_0 = null;

    	CommonToken set123 = null;

    	try 
    	{
    		{
    		root_0 = (CommonTree)adaptor.Nil();


    		// The current token is captured before it is tested, so the node can be built from it
    		// after Consume advances the stream.
    		set123 = (CommonToken)input.LT(1);
    		if ( (input.LA(1) >= AND && input.LA(1) <= ANDEQ) || input.LA(1) == APPROXEQ || input.LA(1) == ATSIGN || (input.LA(1) >= BITAND && input.LA(1) <= CATEQ) || (input.LA(1) >= DCARET && input.LA(1) <= DEC) || (input.LA(1) >= DIVEQ && input.LA(1) <= DIVIDE) || input.LA(1) == DOLLAR || (input.LA(1) >= EQ && input.LA(1) <= EQEQ) || (input.LA(1) >= GE && input.LA(1) <= GT) || input.LA(1) == INC || input.LA(1) == LE || (input.LA(1) >= LSHIFT && input.LA(1) <= NEQ) || input.LA(1) == NOT || (input.LA(1) >= OR && input.LA(1) <= POWER) || (input.LA(1) >= RRSHIFT && input.LA(1) <= RSHIFTEQ) || (input.LA(1) >= TILDE && input.LA(1) <= TIMESEQ) || input.LA(1) == UK_CLOCKWISEFROM || input.LA(1) == UK_CROSS || input.LA(1) == UK_DOT || input.LA(1) == XOREQ )
    		{
    			input.Consume();
    			if ( state.backtracking == 0 ) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(set123));
    			// A successful set match clears both flags, ending any error-recovery mode left
    			// over from an earlier mismatch and undoing a stale failure.
    			state.errorRecovery = false;state.failed = false;
    		}
    		else
    		{
    		    // Outside backtracking, a token outside the set raises MismatchedSetException,
    		    // which the catch below reports and turns into an error node.
    		    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    		    MismatchedSetException mse = new MismatchedSetException(null,input);
    		    throw mse;
    		}


    		}

    		retval.Stop = (CommonToken)input.LT(-1);

    		if ( state.backtracking == 0 )
    		{		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
    		}
    	}
        catch (RecognitionException e)
    	{

        	ReportError(e);
            Recover(input,e);
            retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);
    	}
        finally 
    	{
        }
        return retval;

    }
    // $ANTLR end "operatorName"


    [GrammarRule("functionParameterList")]
    private AstParserRuleReturnScope<CommonTree, CommonToken> functionParameterList()
    {
    	// Parses "(" with optional parameters and ")". The result is an AST_PARAMS root whose
    	// single optional child is the functionParameters tree, so "()" yields a childless
    	// AST_PARAMS node.
    	AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
    	retval.Start = (CommonToken)input.LT(1);

    	CommonTree root_0 = null;

    	CommonToken LPAREN124 = null;
    	CommonToken RPAREN126 = null;
    	AstParserRuleReturnScope<CommonTree, CommonToken> functionParameters125 = null;

    	CommonTree LPAREN124_tree=null;
    	try 
    	{
    		{
    		root_0 = (CommonTree)adaptor.Nil();


    		LPAREN124 = (CommonToken)Match(input,LPAREN,Follow._LPAREN_in_functionParameterList4113); if (state.failed) return retval; 
    		if ( state.backtracking == 0 )
    		{LPAREN124_tree = (CommonTree)adaptor.Create(AST_PARAMS, LPAREN124);
    		root_0 = (CommonTree)adaptor.BecomeRoot(LPAREN124_tree, root_0);
    		}

    		// UnrealScript.g:155:11: ( functionParameters )?
    		int alt11 = 2;
    		int LA11_0 = input.LA(1);

    		// Parameters are parsed only when the next token can begin one, meaning a
    		// type-starting keyword, an identifier, or UK_DOT. Anything else, including ")", skips
    		// straight to matching RPAREN.
    		if ( (LA11_0 == IDENTIFIER || (LA11_0 >= UK_ARRAY && LA11_0 <= UK_BYTE) || LA11_0 == UK_CLASS || (LA11_0 >= UK_COERCE && LA11_0 <= UK_DEFAULT) || LA11_0 == UK_DELEGATE || LA11_0 == UK_DOT || LA11_0 == UK_EVENT || (LA11_0 >= UK_FILTEREDITORONLY && LA11_0 <= UK_FLOAT) || (LA11_0 >= UK_FUNCTION && LA11_0 <= UK_GOTO) || (LA11_0 >= UK_INT && LA11_0 <= UK_INTERFACE) || LA11_0 == 154 || LA11_0 == 161 || (LA11_0 >= UK_STATE && LA11_0 <= UK_STRING) || LA11_0 == UK_SWITCH) )
    		{
    			alt11 = 1;
    		}
    		switch (alt11) 
    		{
    		    case 1 :
    		        // UnrealScript.g:155:11: functionParameters
    		        {
    		        PushFollow(Follow._functionParameters_in_functionParameterList4121);
    		        functionParameters125 = functionParameters();
    		        PopFollow();
    		        if (state.failed) return retval;
    		        if ( state.backtracking == 0 ) adaptor.AddChild(root_0, functionParameters125.Tree);

    		        }
    		        break;

    		}

    		// The closing parenthesis is required but is not added to the tree.
    		RPAREN126 = (CommonToken)Match(input,RPAREN,Follow._RPAREN_in_functionParameterList4126); if (state.failed) return retval; 

    		if ( state.backtracking == 0 )
    		{
    			// Both bracket tokens are handed to the two-argument Match overload only after the
    			// closing one has been consumed successfully.
    			Match(LPAREN124, RPAREN126);
    		}

    		}

    		retval.Stop = (CommonToken)input.LT(-1);

    		if ( state.backtracking == 0 )
    		{		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    		// The boundaries run from "(" through ")", so the AST_PARAMS node's token range covers
    		// the whole list.
    		adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
    		}
    		if ( state.backtracking == 0 )
    		{
    				// Runs only outside backtracking and after the tree is finalized. If a
    				// RecognitionException is thrown earlier, control jumps to the catch and this
    				// check is skipped for the error node.
    				CheckFunctionDocCommentUsage(retval.Tree);
    		}
    	}

        	catch (RecognitionException e)
    	{

        	ReportError(e);
            Recover(input,e);
            // On failure the caller receives an error node in place of AST_PARAMS, so code walking
            // the header must accept a non-AST_PARAMS node at this position.
            retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);
    	}
        finally 
    	{
        }
        return retval;

    }
}
}
