/*
 * Parses the name and the value of a default-property entry into AST subtrees, using ANTLR 3
 * recursive-descent rules on the parser's shared input stream, tree adaptor and backtracking
 * state. defaultPropertyName passes the tree from varName straight through. defaultPropertyValue
 * peeks at the next token to choose one of three alternatives, and for two groups of tokens it
 * also runs a speculative syntactic predicate. It then builds its tree through rewrite streams.
 * While state.backtracking is above zero both rules only set state.failed and build no trees; at
 * depth zero they report, recover and return an error node.
 */
namespace  VelraVik.UnrealScriptLanguageProvider.UcLanguage 
{
using Antlr.Runtime;
using Antlr.Runtime.Tree;

public partial class UcGrammarParser : Antlr.VisualStudio.Package.AntlrParser 
{
    // $ANTLR start "defaultPropertyName"
    // defaultPropertyName : varName ;
    [GrammarRule("defaultPropertyName")]
    private AstParserRuleReturnScope<CommonTree, CommonToken> defaultPropertyName()
    {
        // The return scope carries the start and stop tokens and the built tree back to the
        // caller; Start is LT(1), the first token not yet consumed when the rule begins.
        AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
        retval.Start = (CommonToken)input.LT(1);
        CommonTree root_0 = null;

        AstParserRuleReturnScope<CommonTree, CommonToken> varName216 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

        try 
    	{
    	    {
    	    	// root_0 starts as a nil (list) node; RulePostProcessing later collapses a nil
    	    	// root with a single child to that child, so this rule yields varName's tree
    	    	// unchanged.
    	    	root_0 = (CommonTree)adaptor.Nil();

    	    	// Pushing this follow set before the call lets error recovery inside varName
    	    	// resynchronise on tokens that may legally follow a property name here.
    	    	PushFollow(Follow._varName_in_defaultPropertyName7195);
    	    	varName216 = varName();
    	    	PopFollow();

    	    	// While backtracking, a failed sub-rule sets state.failed instead of throwing, so
    	    	// the rule must unwind at once with a partial retval.
    	    	if (state.failed) return retval;
    	    	// Trees are built only at backtracking depth zero; speculative passes only test
    	    	// whether the input matches.
    	    	if ( (state.backtracking == 0) )
    	    	{
    	    		adaptor.AddChild(root_0, varName216.Tree);

    	    	}


    	    	// LT(-1) is the last token consumed by this rule, so Start and Stop bracket
    	    	// exactly the text the rule matched.
    	    	retval.Stop = (CommonToken)input.LT(-1);

    	    	if ( state.backtracking == 0 )
    	    	{retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    	    		// Recording the token boundaries lets the finished tree be mapped back to its
    	    		// span of source tokens.
    	    		adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);}
    	    }

        }

        	catch (RecognitionException e)
    	{
    	    // Errors thrown at depth zero land here: the error is reported first, then Recover
    	    // consumes tokens until it reaches one that can resynchronise the parse.
    	    ReportError(e);
            Recover(input,e);
    		// An error node spanning from Start to the last consumed token keeps retval.Tree
    		// non-null, so the caller can keep building its tree after a syntax error.
    		retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);
    	}

        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "defaultPropertyName"

    // $ANTLR start "defaultPropertyValue"
    [GrammarRule("defaultPropertyValue")]
    private AstParserRuleReturnScope<CommonTree, CommonToken> defaultPropertyValue()
    {
        AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
        retval.Start = (CommonToken)input.LT(1);
        CommonTree root_0 = null;

        // These tokens hold the matched sign and operator symbols; each is only pushed into its
        // rewrite stream and never read directly after that.
        CommonToken char_literal217 = default(CommonToken);
        CommonToken char_literal219 = default(CommonToken);
        CommonToken char_literal222 = default(CommonToken);
        CommonToken char_literal223 = default(CommonToken);
        CommonToken char_literal224 = default(CommonToken);
        CommonToken char_literal225 = default(CommonToken);
        CommonToken char_literal235 = default(CommonToken);
        CommonToken char_literal236 = default(CommonToken);
        AstParserRuleReturnScope<CommonTree, CommonToken> e = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
        // n is reassigned each time a signed number is parsed, both in the leading operand and
        // inside the operator loop.
        AstParserRuleReturnScope<CommonTree, CommonToken> n = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
        AstParserRuleReturnScope<CommonTree, CommonToken> defaultPropertyInitializer218 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
        AstParserRuleReturnScope<CommonTree, CommonToken> qid221 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
        AstParserRuleReturnScope<CommonTree, CommonToken> ep_root_expression228 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

        // Rewrite streams collect matched tokens and subtrees in order; NextTree later pulls them
        // out to build the rewritten tree, and the description string names the stream in the
        // error raised if it is read while empty.
        RewriteRuleTokenStream stream_PLUS = new RewriteRuleTokenStream(adaptor, "token PLUS");
        RewriteRuleTokenStream stream_MINUS = new RewriteRuleTokenStream(adaptor, "token MINUS");
        RewriteRuleTokenStream stream_TIMES = new RewriteRuleTokenStream(adaptor, "token TIMES");
        RewriteRuleTokenStream stream_DIVIDE = new RewriteRuleTokenStream(adaptor, "token DIVIDE");
        RewriteRuleSubtreeStream stream_defaultPropertyInitializer = new RewriteRuleSubtreeStream(adaptor, "rule defaultPropertyInitializer");
        RewriteRuleSubtreeStream stream_qid = new RewriteRuleSubtreeStream(adaptor, "rule qid");
        RewriteRuleSubtreeStream stream_ep_root_expression = new RewriteRuleSubtreeStream(adaptor, "rule ep_root_expression");
        RewriteRuleSubtreeStream stream_number = new RewriteRuleSubtreeStream(adaptor, "rule number");
        try 
    	{
    	    // alt54 selects among three alternatives: 1 is a property initializer, 2 is a qid, and
    	    // 3 is an arithmetic expression. It defaults to 3, and the switch below narrows it.
    	    int alt54 = 3;
    	    try 
    	    {
    	        // LA(1) returns the next token's type without consuming it, so choosing the
    	        // alternative leaves the input untouched.
    	        switch (input.LA(1))
    	        {
    	            // For token type 92 the first token alone cannot separate an initializer from
    	            // an expression, so the choice rests on the syntactic predicate below.
    	            case 92 :
    	                input.LA(2);
    	                // EvaluatePredicate runs the fragment speculatively at a raised
    	                // backtracking depth and rewinds the input afterwards; if the fragment
    	                // matches, the initializer is chosen, otherwise the expression.
    	                if ( (EvaluatePredicate(synpred50_UcGrammar_fragment)) )
    	                {
    	                    alt54 = 1;
    	                }
    	                else
    	                {
    	                    alt54 = 3;
    	                }
    	                break;
    	            // Each token in this group can start either a qid or an expression; the second
    	            // predicate decides between them in the same speculative way, and alternative
    	            // 3 is the fallback.
    	            case 82 :
    	            case UK_CLASS :
    	            case UK_CONST :
    	            case 132 :
    	            case UK_DEFAULT :
    	            case 135 :
    	            case 137 :
    	            case UK_EVENT :
    	            case 143 :
    	            case UK_FUNCTION :
    	            case UK_GOTO :
    	            case UK_INTERFACE :
    	            case 154 :
    	            case 161 :
    	            case UK_STATE :
    	            case 165 :
    	            case UK_STRING :
    	            case UK_SWITCH :
    	                input.LA(2);
    	                if ( (EvaluatePredicate(synpred51_UcGrammar_fragment)) )
    	                {
    	                    alt54 = 2;
    	                }
    	                else
    	                {
    	                    alt54 = 3;
    	                }
    	                break;
    	            // Each token in this group leads straight to the expression alternative,
    	            // without a predicate.
    	            case 69 :
    	            case 85 :
    	            case MINUS :
    	            case PLUS :
    	            case 112 :
    	            case SQUOTE :
    	            case STRING :
    	            case UK_BOOL :
    	            case UK_BYTE :
    	            case UK_ENUM :
    	            case UK_FALSE :
    	            case UK_FLOAT :
    	            case UK_INT :
    	            case 157 :
    	            case UK_TRUE :
    	                alt54 = 3;
    	                break;
    	            // Any other token fails the rule. While speculating it just sets state.failed
    	            // and returns; at depth zero it throws NoViableAltException, which the rule's
    	            // catch block handles.
    	            default :
    	                if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	                NoViableAltException nvae_d54s0 =
    	                    new NoViableAltException("", 155, 0, input, 1);

    	                throw nvae_d54s0;
    	        }
    	    }
    	    finally 
    		{
    	    }
    	    switch (alt54) 
    	    {
    	        case 1 :
    	            // defaultPropertyInitializer
    	            {
    	            	PushFollow(Follow._defaultPropertyInitializer_in_defaultPropertyValue7212);
    	            	defaultPropertyInitializer218 = defaultPropertyInitializer();
    	            	PopFollow();

    	            	if (state.failed) return retval;
    	            	// The initializer's tree is queued in its stream so that the rewrite below
    	            	// can move it under a fresh root.
    	            	if ( (state.backtracking == 0) ) stream_defaultPropertyInitializer.Add(defaultPropertyInitializer218.Tree);


    	            	if ( (state.backtracking == 0) )
    	            	{

    	            	    // AST REWRITE
    	            	    retval.Tree = root_0;
    	            	    RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	            	    // Replacing root_0 with a new nil node makes the rewrite output
    	            	    // replace anything that was attached while matching the alternative.
    	            	    root_0 = (CommonTree)adaptor.Nil();
    	            	    // -> defaultPropertyInitializer
    	            	    {
    	            	        // The rewrite passes the initializer tree through as the rule's
    	            	        // only child, so the rule yields that tree unchanged.
    	            	        adaptor.AddChild(root_0, stream_defaultPropertyInitializer.NextTree());

    	            	    }

    	            	    retval.Tree = root_0;}
    	            }
    	            break;
    	        case 2 :
    	            // qid
    	            {
    	            	PushFollow(Follow._qid_in_defaultPropertyValue7231);
    	            	qid221 = qid();
    	            	PopFollow();

    	            	if (state.failed) return retval;
    	            	// As with the initializer, the qid subtree is queued in its stream so the
    	            	// rewrite can attach it to the new root.
    	            	if ( (state.backtracking == 0) ) stream_qid.Add(qid221.Tree);


    	            	if ( (state.backtracking == 0) )
    	            	{

    	            	    // AST REWRITE
    	            	    retval.Tree = root_0;
    	            	    RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	            	    root_0 = (CommonTree)adaptor.Nil();
    	            	    // -> qid
    	            	    {
    	            	        adaptor.AddChild(root_0, stream_qid.NextTree());

    	            	    }

    	            	    retval.Tree = root_0;}
    	            }
    	            break;
    	        // A leading operand is parsed first, then zero or more operator and operand pairs
    	        // follow. For input a * b / c, a is the leading operand and the loop consumes "*
    	        // b" and then "/ c".
    	        case 3 :
    	            // ( e= ep_root_expression -> ^( AST_EXPR $e) | ( '+' ^| '-' ^) n= number -> number ) ( ( '+' | '-' | '*' | '/' ) ( ep_root_expression | ( '+' ^| '-' ^) number ) )*
    	            {
    	            	int alt50 = 2;
    	            	try 
    	            	{
    	            	    int LA50_0 = input.LA(1);

    	            	    // The expression-start test runs first, so any token in that set goes
    	            	    // to ep_root_expression; only when it fails does a PLUS or MINUS
    	            	    // select the signed-number branch.
    	            	    if ( (LA50_0 == 69 || LA50_0 == 82 || LA50_0 == 85 || LA50_0 == 92 || LA50_0 == 112 ||
    	            	          (LA50_0 >= SQUOTE && LA50_0 <= STRING) || (LA50_0 >= UK_BOOL && LA50_0 <= UK_BYTE) ||
    	            	          LA50_0 == UK_CLASS || (LA50_0 >= UK_CONST && LA50_0 <= UK_DEFAULT) ||
    	            	          LA50_0 == 135 || LA50_0 == 137 || (LA50_0 >= UK_ENUM && LA50_0 <= UK_EVENT) ||
    	            	          (LA50_0 >= UK_FALSE && LA50_0 <= UK_FLOAT) || (LA50_0 >= UK_FUNCTION && LA50_0 <= UK_GOTO) ||
    	            	          (LA50_0 >= UK_INT && LA50_0 <= UK_INTERFACE) || LA50_0 == 154 || LA50_0 == 157 || LA50_0 == 161 ||
    	            	          (LA50_0 >= UK_STATE && LA50_0 <= UK_STRING) || (LA50_0 >= UK_SWITCH && LA50_0 <= UK_TRUE)) )
    	            	    {
    	            	        alt50 = 1;
    	            	    }
    	            	    else if ( (LA50_0 == MINUS || LA50_0 == PLUS) )
    	            	    {
    	            	        alt50 = 2;
    	            	    }
    	            	    else 
    	            	    {
    	            	        // The same pattern applies here: while speculating the rule just
    	            	        // fails, and at depth zero an exception carries the error to the
    	            	        // catch block.
    	            	        if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	            	        NoViableAltException nvae_d50s0 =
    	            	            new NoViableAltException("", 150, 0, input, 1);

    	            	        throw nvae_d50s0;
    	            	    }
    	            	}
    	            	finally 
    	        		{
    	            	}
    	            	switch (alt50) 
    	            	{
    	            	    case 1 :
    	            	        // e= ep_root_expression
    	            	        {
    	            	        	PushFollow(Follow._ep_root_expression_in_defaultPropertyValue7248);
    	            	        	e = ep_root_expression();
    	            	        	PopFollow();

    	            	        	if (state.failed) return retval;
    	            	        	if ( (state.backtracking == 0) ) stream_ep_root_expression.Add(e.Tree);

    	            	        	if ( (state.backtracking == 0) )
    	            	        	{

    	            	        	    // AST REWRITE
    	            	        	    retval.Tree = root_0;
    	            	        	    // stream_e wraps the labelled tree e, so the rewrite reads
    	            	        	    // the same subtree that ep_root_expression returned.
    	            	        	    RewriteRuleSubtreeStream stream_e = new RewriteRuleSubtreeStream(adaptor, "rule e", e!=null ? e.Tree : null);
    	            	        	    RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	            	        	    root_0 = (CommonTree)adaptor.Nil();
    	            	        	    // -> ^( AST_EXPR $e)
    	            	        	    {
    	            	        	        {
    	            	        	        CommonTree root_1 = (CommonTree)adaptor.Nil();
    	            	        	        // An AST_EXPR node is created from e's start token, so
    	            	        	        // it takes that token's position, and then it becomes
    	            	        	        // the root of root_1.
    	            	        	        root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_EXPR, (e!=null ? ((IToken)e.Start) : null)), root_1);

    	            	        	        // e's tree becomes AST_EXPR's only child. For example,
    	            	        	        // an expression x gives the tree AST_EXPR(x), which is
    	            	        	        // then added under root_0.
    	            	        	        adaptor.AddChild(root_1, stream_e.NextTree());

    	            	        	        adaptor.AddChild(root_0, root_1);
    	            	        	        }

    	            	        	    }

    	            	        	    retval.Tree = root_0;}

    	            	        }
    	            	        break;
    	            	    case 2 :
    	            	        // ( '+' ^| '-' ^) n= number
    	            	        {
    	            	        	// alt50 picked this branch only when LA(1) was PLUS or MINUS,
    	            	        	// and nothing has been consumed since then, so one of the
    	            	        	// first two tests below holds.
    	            	        	int alt52 = 2;
    	            	        	int LA52_0 = input.LA(1);

    	            	        	if ( (LA52_0 == PLUS) )
    	            	        	{
    	            	        	    alt52 = 1;
    	            	        	}
    	            	        	else if ( (LA52_0 == MINUS) )
    	            	        	{
    	            	        	    alt52 = 2;
    	            	        	}
    	            	        	else 
    	            	        	{
    	            	        	    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	            	        	    NoViableAltException nvae_d52s0 =
    	            	        	        new NoViableAltException("", 149, 0, input, 1);

    	            	        	    throw nvae_d52s0;
    	            	        	}
    	            	        	switch (alt52) 
    	            	        	{
    	            	        	    case 1 :
    	            	        	        // '+' ^
    	            	        	        {
    	            	        	        	// Match consumes the token and returns it when its
    	            	        	        	// type is PLUS. On a mismatch it sets state.failed
    	            	        	        	// while backtracking, and that is why the flag is
    	            	        	        	// checked straight after the call.
    	            	        	        	char_literal217=(CommonToken)Match(input,PLUS,Follow._PLUS_in_defaultPropertyValue7270); if (state.failed) return retval;
    	            	        	        	if ( state.backtracking == 0 ) stream_PLUS.Add(char_literal217);


    	            	        	        }
    	            	        	        break;
    	            	        	    case 2 :
    	            	        	        // '-' ^
    	            	        	        {
    	            	        	        	char_literal219=(CommonToken)Match(input,MINUS,Follow._MINUS_in_defaultPropertyValue7274); if (state.failed) return retval;
    	            	        	        	if ( state.backtracking == 0 ) stream_MINUS.Add(char_literal219);


    	            	        	        }
    	            	        	        break;

    	            	        	}

    	            	        	PushFollow(Follow._number_in_defaultPropertyValue7279);
    	            	        	n = number();
    	            	        	PopFollow();

    	            	        	if (state.failed) return retval;
    	            	        	if ( (state.backtracking == 0) ) stream_number.Add(n.Tree);

    	            	        	if ( (state.backtracking == 0) )
    	            	        	{

    	            	        	    // AST REWRITE
    	            	        	    retval.Tree = root_0;
    	            	        	    // stream_n wraps the number tree labelled n, and the
    	            	        	    // rewrite below reads from it.
    	            	        	    RewriteRuleSubtreeStream stream_n = new RewriteRuleSubtreeStream(adaptor, "rule n", n!=null ? n.Tree : null);
    	            	        	    RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);

    	            	        	    root_0 = (CommonTree)adaptor.Nil();
    	            	        	    // -> number
    	            	        	    {
    	            	        	        // The new root receives only number's tree. For input
    	            	        	        // - 5, the MINUS token sits in stream_MINUS, while
    	            	        	        // root_0 gets the tree for 5.
    	            	        	        adaptor.AddChild(root_0, stream_n.NextTree());

    	            	        	    }

    	            	        	    retval.Tree = root_0;}

    	            	        }
    	            	        break;

    	            	}

    	            	// ( ( '+' | '-' | '*' | '/' ) ( ep_root_expression | ( '+' ^| '-' ^) number ) )*
    	            	while (true)
    	            	{
    	            	    // The loop repeats while the next token is one of the four operators.
    	            	    // Any other token ends the expression without an error and is left for
    	            	    // the calling rule.
    	            	    int alt53 = 2;
    	            	    try 
    	            	    {
    	            	        int LA53_0 = input.LA(1);

    	            	        if ( (LA53_0 == DIVIDE || LA53_0 == MINUS || LA53_0 == PLUS || LA53_0 == TIMES) )
    	            	        {
    	            	            alt53 = 1;
    	            	        }
    	            	    }
    	            	    finally 
    	            		{
    	            	    }
    	            	    if ( alt53 != 1 ) break;

    	            	    // ( '+' | '-' | '*' | '/' )
    	            	    int alt51 = 4;
    	            	    try 
    	            	    {
    	            	        switch (input.LA(1))
    	            	        {
    	            	            case PLUS :
    	            	                alt51 = 1;
    	            	                break;
    	            	            case MINUS :
    	            	                alt51 = 2;
    	            	                break;
    	            	            case TIMES :
    	            	                alt51 = 3;
    	            	                break;
    	            	            case DIVIDE :
    	            	                alt51 = 4;
    	            	                break;
    	            	            default :
    	            	                if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	            	                NoViableAltException nvae_d51s0 =
    	            	                    new NoViableAltException("", 151, 0, input, 1);

    	            	                throw nvae_d51s0;
    	            	        }
    	            	    }
    	            	    finally 
    	            	    {
    	            	    }
    	            	    switch (alt51) 
    	            	    {
    	            	        case 1 :
    	            	            // '+'
    	            	            {
    	            	            	// Each operator is matched and queued in its own rewrite
    	            	            	// stream, so '+', '-', '*' and '/' each feed a separate
    	            	            	// stream.
    	            	            	char_literal222=(CommonToken)Match(input,PLUS,Follow._PLUS_in_defaultPropertyValue7301); if (state.failed) return retval;
    	            	            	if ( state.backtracking == 0 ) stream_PLUS.Add(char_literal222);


    	            	            }
    	            	            break;
    	            	        case 2 :
    	            	            // '-'
    	            	            {
    	            	            	char_literal223=(CommonToken)Match(input,MINUS,Follow._MINUS_in_defaultPropertyValue7305); if (state.failed) return retval;
    	            	            	if ( state.backtracking == 0 ) stream_MINUS.Add(char_literal223);


    	            	            }
    	            	            break;
    	            	        case 3 :
    	            	            // '*'
    	            	            {
    	            	            	char_literal224=(CommonToken)Match(input,TIMES,Follow._TIMES_in_defaultPropertyValue7309); if (state.failed) return retval;
    	            	            	if ( state.backtracking == 0 ) stream_TIMES.Add(char_literal224);


    	            	            }
    	            	            break;
    	            	        case 4 :
    	            	            // '/'
    	            	            {
    	            	            	char_literal225=(CommonToken)Match(input,DIVIDE,Follow._DIVIDE_in_defaultPropertyValue7313); if (state.failed) return retval;
    	            	            	if ( state.backtracking == 0 ) stream_DIVIDE.Add(char_literal225);


    	            	            }
    	            	            break;

    	            	    }

    	            	    // ( ep_root_expression | ( '+' ^| '-' ^) number )
    	            	    int alt52 = 2;
    	            	    try 
    	            	    {
    	            	        int LA52_0 = input.LA(1);

    	            	        // After an operator, the operand uses the same first-token test as
    	            	        // the leading operand: the expression-start set wins first, and
    	            	        // PLUS or MINUS otherwise begins a signed number.
    	            	        if ( (LA52_0 == 69 || LA52_0 == 82 || LA52_0 == 85 || LA52_0 == 92 || LA52_0 == 112 ||
    	            	              (LA52_0 >= SQUOTE && LA52_0 <= STRING) || (LA52_0 >= UK_BOOL && LA52_0 <= UK_BYTE) ||
    	            	              LA52_0 == UK_CLASS || (LA52_0 >= UK_CONST && LA52_0 <= UK_DEFAULT) ||
    	            	              LA52_0 == 135 || LA52_0 == 137 || (LA52_0 >= UK_ENUM && LA52_0 <= UK_EVENT) ||
    	            	              (LA52_0 >= UK_FALSE && LA52_0 <= UK_FLOAT) || (LA52_0 >= UK_FUNCTION && LA52_0 <= UK_GOTO) ||
    	            	              (LA52_0 >= UK_INT && LA52_0 <= UK_INTERFACE) || LA52_0 == 154 || LA52_0 == 157 || LA52_0 == 161 ||
    	            	              (LA52_0 >= UK_STATE && LA52_0 <= UK_STRING) || (LA52_0 >= UK_SWITCH && LA52_0 <= UK_TRUE)) )
    	            	        {
    	            	            alt52 = 1;
    	            	        }
    	            	        else if ( (LA52_0 == MINUS || LA52_0 == PLUS) )
    	            	        {
    	            	            alt52 = 2;
    	            	        }
    	            	        else 
    	            	        {
    	            	            // This no-viable-alternative path reports a different decision
    	            	            // number from the leading operand's, so the two error points
    	            	            // can be told apart.
    	            	            if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	            	            NoViableAltException nvae_d52s0 =
    	            	                new NoViableAltException("", 153, 0, input, 1);

    	            	            throw nvae_d52s0;
    	            	        }
    	            	    }
    	            	    finally 
    	            	    {
    	            	    }
    	            	    switch (alt52) 
    	            	    {
    	            	        case 1 :
    	            	            // ep_root_expression
    	            	            {
    	            	            	PushFollow(Follow._ep_root_expression_in_defaultPropertyValue7322);
    	            	            	ep_root_expression228 = ep_root_expression();
    	            	            	PopFollow();

    	            	            	if (state.failed) return retval;
    	            	            	// The operand's tree is queued in
    	            	            	// stream_ep_root_expression; root_0 was already set by the
    	            	            	// leading operand's rewrite, and this loop does not
    	            	            	// rewrite it again.
    	            	            	if ( (state.backtracking == 0) ) stream_ep_root_expression.Add(ep_root_expression228.Tree);


    	            	            }
    	            	            break;
    	            	        case 2 :
    	            	            // ( '+' ^| '-' ^) number
    	            	            {
    	            	            	// Here alt56 picks the sign; as with alt52 earlier, the
    	            	            	// branch is entered only when LA(1) is PLUS or MINUS.
    	            	            	int alt56 = 2;
    	            	            	int LA56_0 = input.LA(1);

    	            	            	if ( (LA56_0 == PLUS) )
    	            	            	{
    	            	            	    alt56 = 1;
    	            	            	}
    	            	            	else if ( (LA56_0 == MINUS) )
    	            	            	{
    	            	            	    alt56 = 2;
    	            	            	}
    	            	            	else 
    	            	            	{
    	            	            	    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    	            	            	    NoViableAltException nvae_d56s0 =
    	            	            	        new NoViableAltException("", 152, 0, input, 1);

    	            	            	    throw nvae_d56s0;
    	            	            	}
    	            	            	switch (alt56) 
    	            	            	{
    	            	            	    case 1 :
    	            	            	        // '+' ^
    	            	            	        {
    	            	            	        	char_literal235=(CommonToken)Match(input,PLUS,Follow._PLUS_in_defaultPropertyValue7331); if (state.failed) return retval;
    	            	            	        	if ( state.backtracking == 0 ) stream_PLUS.Add(char_literal235);


    	            	            	        }
    	            	            	        break;
    	            	            	    case 2 :
    	            	            	        // '-' ^
    	            	            	        {
    	            	            	        	char_literal236=(CommonToken)Match(input,MINUS,Follow._MINUS_in_defaultPropertyValue7335); if (state.failed) return retval;
    	            	            	        	if ( state.backtracking == 0 ) stream_MINUS.Add(char_literal236);


    	            	            	        }
    	            	            	        break;

    	            	            	}

    	            	            	PushFollow(Follow._number_in_defaultPropertyValue7338);
    	            	            	// n now refers to this operand's number result, which
    	            	            	// replaces the one from the leading operand or from an
    	            	            	// earlier pass of the loop.
    	            	            	n = number();
    	            	            	PopFollow();

    	            	            	if (state.failed) return retval;
    	            	            	// Each signed number from the loop is appended to
    	            	            	// stream_number after any earlier ones, in input order.
    	            	            	if ( (state.backtracking == 0) ) stream_number.Add(n.Tree);
    	            	            }
    	            	            break;

    	            	    }
    	            	}

    	            }
    	            break;

    	    }
    	    // Whichever alternative ran, Stop is set to the last consumed token before the tree is
    	    // finalized.
    	    retval.Stop = (CommonToken)input.LT(-1);

    	    if ( state.backtracking == 0 )
    	    {retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    	    	adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);}
        }

        	catch (RecognitionException re)
    	{
    	    // Recovery mirrors defaultPropertyName: the error is reported, tokens are skipped
    	    // until a resync point, and an error node spanning the consumed tokens replaces the
    	    // tree.
    	    ReportError(re);
            Recover(input,re);
    		retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), re);
    	}

        finally 
    	{
        }
        // Callers check state.failed, because after a failed speculative pass retval may hold only
        // Start and no tree.
        return retval;
    }
    // $ANTLR end "defaultPropertyValue"
}
}
