/*
 * Parses case sections, default sections, expression statements and the choice between a statement
 * block and a single statement, building a CommonTree for each through the tree adaptor.
 * caseSection and defaultSection repeatedly call statementOrBlock, which hands off to
 * statementBlock or statement, while expressionStatement wraps a single ep_expression. Every rule
 * records its first lookahead token as Start and the last consumed token as Stop, then stamps that
 * range onto the finished tree. Trees are built only while state.backtracking is 0. During
 * backtracking a mismatch sets state.failed and the rule returns at once, so every caller checks
 * state.failed after each match or sub-rule. Outside backtracking, a RecognitionException is
 * reported, recovery runs, and an error node covering the consumed tokens takes the place of the
 * tree.
 */
#pragma warning disable 168, 219
#pragma warning disable 162

using VelraVik.UnrealScriptLanguageProvider;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage;

using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;


using Antlr.Runtime.Tree;
using Antlr.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
public partial class UcGrammarParser : AntlrParser {

	// $ANTLR start "caseSection"
	[GrammarRule("caseSection")]
	private AstParserRuleReturnScope<CommonTree,CommonToken> caseSection()
	{
		// retval carries Start, Stop and Tree back to the caller; Start is read before anything is
		// consumed, so it is the case keyword itself.
		AstParserRuleReturnScope<CommonTree,CommonToken> retval = new AstParserRuleReturnScope<CommonTree,CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = default(CommonTree);

		CommonToken UK_CASE237=default(CommonToken);
		CommonToken COLON239=default(CommonToken);
		AstParserRuleReturnScope<CommonTree,CommonToken> ep_prefix_expression238 = default(AstParserRuleReturnScope<CommonTree,CommonToken>);
		AstParserRuleReturnScope<CommonTree,CommonToken> statementOrBlock240 = default(AstParserRuleReturnScope<CommonTree,CommonToken>);

		CommonTree UK_CASE237_tree=default(CommonTree);
		CommonTree COLON239_tree=default(CommonTree);

		try 
    	{
    		{
    		// root_0 starts as a nil node. BecomeRoot below replaces it with the case keyword's
    		// node, so everything added later hangs under that keyword.
    		root_0 = (CommonTree)adaptor.Nil();

    		// A failed match during backtracking leaves state.failed set and returns retval with
    		// no tree. Outside backtracking, a mismatch that Match cannot repair surfaces as a
    		// RecognitionException in the catch below.
    		UK_CASE237=(CommonToken)Match(input,UK_CASE,Follow._UK_CASE_in_caseSection5239); if (state.failed) return retval;
    		if ( state.backtracking == 0 ) {UK_CASE237_tree = (CommonTree)adaptor.Create(UK_CASE237);
    		root_0 = (CommonTree)adaptor.BecomeRoot(UK_CASE237_tree, root_0);
    		}
    		// PushFollow and PopFollow bracket the sub-rule call so its follow set is on the stack
    		// for error recovery inside it. They must stay paired around every call.
    		PushFollow(Follow._ep_prefix_expression_in_caseSection5244);
    		ep_prefix_expression238 = ep_prefix_expression();
    		PopFollow();
    		if (state.failed) return retval;
    		// The expression tree becomes the first child of the case node, ahead of any
    		// statements.
    		if ( state.backtracking == 0 ) adaptor.AddChild(root_0, ep_prefix_expression238.Tree);
    		// The colon is required and consumed, but no node is created for it, so it never
    		// appears in the tree.
    		COLON239=(CommonToken)Match(input,COLON,Follow._COLON_in_caseSection5249); if (state.failed) return retval;
    		try 
    		{
    		    while (true)
    		    {
    		        // alt39 starts at 2, meaning leave the loop. Only a branch below that matches
    		        // sets it to 1.
    		        int alt39 = 2;
    		        try 
    		        {
    		            // LA(1) only peeks at the token type; nothing is consumed while the
    		            // decision is made.
    		            int LA39_0 = input.LA(1);

    		            // Each branch pairs a token-type test with the same
    		            // EvaluatePredicate(synpred30_UcGrammar_fragment) call, so a token type
    		            // alone never continues the loop. Even UK_DEFAULT, or any other listed
    		            // token, ends the section when the predicate returns false.
    		            if ( (LA39_0 == UK_DEFAULT) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == UK_FILTEREDITORONLY) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == LBRACE) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == SEMI) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == UK_LOCAL) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == IDENTIFIER) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == UK_GOTO) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == UK_IF) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == UK_FOR) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == UK_FOREACH) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == UK_RETURN) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == UK_WHILE) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == UK_DO) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == UK_SWITCH) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == 96||LA39_0 == 102||LA39_0 == 106||LA39_0 == TILDE) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == INC) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == DEC) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == UK_CLASS) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == UK_ENUM) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == UK_NAME||LA39_0 == UK_STRING) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( ((LA39_0 >= UK_CONST && LA39_0 <= UK_CROSS)||LA39_0 == 135||LA39_0 == 137||LA39_0 == 140||LA39_0 == 147||LA39_0 == 152||LA39_0 == 161||(LA39_0 >= UK_STATE && LA39_0 <= UK_STATIC)) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( ((LA39_0 >= UK_BOOL && LA39_0 <= UK_BYTE)||LA39_0 == UK_FLOAT||LA39_0 == UK_INT) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == STRING) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == SQUOTE) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == INTEGER || LA39_0 == REAL) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == UK_TRUE) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == UK_FALSE) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == UK_NONE) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == LPAREN) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == DIRECTIVE) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }
    		            else if ( (LA39_0 == UK_NEW) && (EvaluatePredicate(synpred30_UcGrammar_fragment)) )
    		            {
    		                alt39 = 1;
    		            }


    		        }
    		        finally 
    		        {
    		        }
    		        // Zero passes are allowed. For example, "case X:" followed at once by an
    		        // unlisted token yields a case node whose only child is the expression.
    		        if ( alt39 != 1 ) break;

    		        PushFollow(Follow._statementOrBlock_in_caseSection5272);
    		        // Each statementOrBlock result is appended in source order. An expression
    		        // followed by two statements gives the case node three children: the
    		        // expression, then the two statement trees.
    		        statementOrBlock240 = statementOrBlock();
    		        PopFollow();
    		        if (state.failed) return retval;
    		        if ( state.backtracking == 0 ) adaptor.AddChild(root_0, statementOrBlock240.Tree);
    		    }
    		}
    		finally 
    		{
    		}

    		}

    		// LT(-1) is the last consumed token. That is the end of the final statement, or the
    		// colon when no statement followed.
    		retval.Stop = (CommonToken)input.LT(-1);

    		// RulePostProcessing leaves the case-rooted tree as it is, because its root is a real
    		// node rather than nil. SetTokenBoundaries then records the Start..Stop token range on
    		// it.
    		if ( (state.backtracking==0) )
    		{	retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
    		}
    	}
		catch (RecognitionException re) 
    	{
    	    // Recover skips input to resynchronise. ErrorNode then spans from Start to the last
    	    // consumed token, so the caller still receives a node to attach.
    	    ReportError(re);
    	    Recover(input,re);
    	    retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), re);

    	}
		finally 
    	{
    	}
    	return retval;
    }

	// $ANTLR start "defaultSection"
	[GrammarRule("defaultSection")]
	private AstParserRuleReturnScope<CommonTree,CommonToken> defaultSection()
	{
		// Works like caseSection, except that no expression sits between the keyword and the
		// colon.
		AstParserRuleReturnScope<CommonTree,CommonToken> retval = new AstParserRuleReturnScope<CommonTree,CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = default(CommonTree);

		CommonToken UK_DEFAULT241=default(CommonToken);
		CommonToken COLON242=default(CommonToken);
		AstParserRuleReturnScope<CommonTree,CommonToken> statementOrBlock243 = default(AstParserRuleReturnScope<CommonTree,CommonToken>);

		CommonTree UK_DEFAULT241_tree=default(CommonTree);
		CommonTree COLON242_tree=default(CommonTree);

		try 
    	{
    		{
    		// With the default token as root, its children are only the statements after the
    		// colon. For example, "default:" followed by two statements gives a default node with
    		// two children.
    		root_0 = (CommonTree)adaptor.Nil();

    		UK_DEFAULT241=(CommonToken)Match(input,UK_DEFAULT,Follow._UK_DEFAULT_in_defaultSection5322); if (state.failed) return retval;
    		if ( state.backtracking == 0 ) {UK_DEFAULT241_tree = (CommonTree)adaptor.Create(UK_DEFAULT241);
    		root_0 = (CommonTree)adaptor.BecomeRoot(UK_DEFAULT241_tree, root_0);
    		}
    		// As in caseSection, the colon must be present but is left out of the tree.
    		COLON242=(CommonToken)Match(input,COLON,Follow._COLON_in_defaultSection5327); if (state.failed) return retval;
    		try 
    		{
    		    while (true)
    		    {
    		        // This loop repeats caseSection's token list but is gated by
    		        // synpred31_UcGrammar_fragment instead of synpred30.
    		        int alt41 = 2;
    		        try 
    		        {
    		            int LA41_0 = input.LA(1);

    		            // UK_DEFAULT is listed here too, so whether another default keyword
    		            // continues this section rests entirely on the predicate's result.
    		            if ( (LA41_0 == UK_DEFAULT) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == UK_FILTEREDITORONLY) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == LBRACE) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == SEMI) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == UK_LOCAL) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == IDENTIFIER) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == UK_GOTO) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == UK_IF) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == UK_FOR) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == UK_FOREACH) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == UK_RETURN) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == UK_WHILE) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == UK_DO) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == UK_SWITCH) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == 96||LA41_0 == 102||LA41_0 == 106||LA41_0 == TILDE) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == INC) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == DEC) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == UK_CLASS) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == UK_ENUM) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == UK_NAME||LA41_0 == UK_STRING) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( ((LA41_0 >= UK_CONST && LA41_0 <= UK_CROSS)||LA41_0 == 135||LA41_0 == 137||LA41_0 == 140||LA41_0 == 147||LA41_0 == 152||LA41_0 == 161||(LA41_0 >= UK_STATE && LA41_0 <= UK_STATIC)) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( ((LA41_0 >= UK_BOOL && LA41_0 <= UK_BYTE)||LA41_0 == UK_FLOAT||LA41_0 == UK_INT) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == STRING) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == SQUOTE) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == INTEGER || LA41_0 == REAL) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == UK_TRUE) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == UK_FALSE) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == UK_NONE) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == LPAREN) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == DIRECTIVE) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }
    		            else if ( (LA41_0 == UK_NEW) && (EvaluatePredicate(synpred31_UcGrammar_fragment)) )
    		            {
    		                alt41 = 1;
    		            }


    		        }
    		        finally 
    		        {
    		        }
    		        // If no branch matched, the section ends; a bare "default:" with nothing after
    		        // it is accepted.
    		        if ( alt41 != 1 ) break;

    		        PushFollow(Follow._statementOrBlock_in_defaultSection5350);
    		        statementOrBlock243 = statementOrBlock();
    		        PopFollow();
    		        if (state.failed) return retval;
    		        if ( state.backtracking == 0 ) adaptor.AddChild(root_0, statementOrBlock243.Tree);
    		    }
    		}
    		finally 
    		{
    		}

    		}

    		// Stop is either the colon or the last token of the final statement.
    		retval.Stop = (CommonToken)input.LT(-1);

    		if ( (state.backtracking==0) )
    		{	retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
    		}
    	}
		catch (RecognitionException re) 
    	{
    	    ReportError(re);
    	    Recover(input,re);
    	    // The error node replaces whatever partial tree was built, covering Start to the last
    	    // token consumed before the failure.
    	    retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), re);

    	}
		finally 
    	{
    	}
    	return retval;
    }

	// $ANTLR start "expressionStatement"
	[GrammarRule("expressionStatement")]
	private AstParserRuleReturnScope<CommonTree,CommonToken> expressionStatement()
	{
		AstParserRuleReturnScope<CommonTree,CommonToken> retval = new AstParserRuleReturnScope<CommonTree,CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = default(CommonTree);

		CommonToken SEMI245=default(CommonToken);
		AstParserRuleReturnScope<CommonTree,CommonToken> ep_expression244 = default(AstParserRuleReturnScope<CommonTree,CommonToken>);

		CommonTree SEMI245_tree=default(CommonTree);

		try 
    	{
    		{
    		// The root stays nil here and receives one child, the expression. RulePostProcessing
    		// then returns that child, so this rule contributes no node of its own.
    		root_0 = (CommonTree)adaptor.Nil();

    		// The expression comes first; the statement is then closed by a required semicolon.
    		PushFollow(Follow._ep_expression_in_expressionStatement5363);
    		ep_expression244 = ep_expression();
    		PopFollow();
    		if (state.failed) return retval;
    		if ( state.backtracking == 0 ) adaptor.AddChild(root_0, ep_expression244.Tree);
    		// The semicolon is consumed but not kept. If it is missing outside backtracking, the
    		// error path below replaces the expression tree with an error node.
    		SEMI245=(CommonToken)Match(input,SEMI,Follow._SEMI_in_expressionStatement5365); if (state.failed) return retval;

    		}

    		retval.Stop = (CommonToken)input.LT(-1);

    		if ( (state.backtracking==0) )
    		{	retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    			// Start..Stop includes the semicolon, even though the tree holds only the
    			// expression.
    			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
    		}
    	}
		catch (RecognitionException re) 
    	{
    	    ReportError(re);
    	    Recover(input,re);
    	    retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), re);

    	}
		finally 
    	{
    	}
    	return retval;
    }

	// $ANTLR start "statementOrBlock"
	[GrammarRule("statementOrBlock")]
	private AstParserRuleReturnScope<CommonTree,CommonToken> statementOrBlock()
	{
		AstParserRuleReturnScope<CommonTree,CommonToken> retval = new AstParserRuleReturnScope<CommonTree,CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = default(CommonTree);

		AstParserRuleReturnScope<CommonTree,CommonToken> statementBlock246 = default(AstParserRuleReturnScope<CommonTree,CommonToken>);
		AstParserRuleReturnScope<CommonTree,CommonToken> statement247 = default(AstParserRuleReturnScope<CommonTree,CommonToken>);



		try 
    	{
    		// alt42 value 1 means statementBlock and 2 means statement; the lookahead below must
    		// choose one, or else fail.
    		int alt42 = 2;
    		try 
    		{
    		    int LA42_0 = input.LA(1);

    		    // UK_FILTEREDITORONLY can begin either choice, so the second token decides: LBRACE
    		    // means a block, and any token in the set below means a statement.
    		    if ( (LA42_0 == UK_FILTEREDITORONLY) )
    		    {
    		        int LA42_1 = input.LA(2);

    		        if ( (LA42_1 == LBRACE) )
    		        {
    		            alt42 = 1;
    		        }
    		        else if ( ((LA42_1 >= 4 && LA42_1 <= 5)||LA42_1 == 7||LA42_1 == 54||(LA42_1 >= BITAND && LA42_1 <= COLON)||(LA42_1 >= DCARET && LA42_1 <= DEC)||(LA42_1 >= DIVEQ && LA42_1 <= DIVIDE)||(LA42_1 >= DOLLAR && LA42_1 <= EQEQ)||(LA42_1 >= GE && LA42_1 <= GT)||LA42_1 == INC||(LA42_1 >= LBRACKET && LA42_1 <= LE)||(LA42_1 >= LPAREN && LA42_1 <= NEQ)||(LA42_1 >= OR && LA42_1 <= QUES)||(LA42_1 >= RRSHIFT && LA42_1 <= SEMI)||LA42_1 == SQUOTE||(LA42_1 >= TIMES && LA42_1 <= TIMESEQ)||LA42_1 == 129||LA42_1 == UK_CROSS||LA42_1 == 137||LA42_1 == XOREQ) )
    		        {
    		            alt42 = 2;
    		        }
    		        else 
    		        {
    		            // While backtracking, no exception is thrown; state.failed tells the
    		            // caller that this path does not parse.
    		            if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    		            NoViableAltException nvae_d42s1 =
    		                new NoViableAltException("", 113, 1, input, 2);

    		            // Outside backtracking, the exception is handled by the catch at the end
    		            // of this method, which reports it and produces an error node.
    		            throw nvae_d42s1;
    		        }
    		    }
    		    else if ( (LA42_0 == LBRACE) )
    		    {
    		        // A leading LBRACE always goes to statementBlock.
    		        alt42 = 1;
    		    }
    		    else if ( (LA42_0 == DEC || LA42_0 == DIRECTIVE || (LA42_0 >= IDENTIFIER && LA42_0 <= INC) || LA42_0 == INTEGER || LA42_0 == LPAREN || LA42_0 == 96 || LA42_0 == 102 || LA42_0 == 106 || LA42_0 == REAL || LA42_0 == SEMI || (LA42_0 >= SQUOTE && LA42_0 <= TILDE) || (LA42_0 >= UK_BOOL && LA42_0 <= UK_BYTE) || LA42_0 == UK_CLASS || (LA42_0 >= UK_CONST && LA42_0 <= UK_DEFAULT) || LA42_0 == 135 || LA42_0 == UK_DO || LA42_0 == 137 || (LA42_0 >= UK_ENUM && LA42_0 <= 140) || LA42_0 == UK_FALSE || (LA42_0 >= UK_FLOAT && LA42_0 <= UK_IF) || (LA42_0 >= UK_INT && LA42_0 <= UK_NAME) || (LA42_0 >= UK_NEW && LA42_0 <= UK_NONE) || LA42_0 == 161 || (LA42_0 >= UK_RETURN && LA42_0 <= UK_STRING) || (LA42_0 >= UK_SWITCH && LA42_0 <= UK_TRUE) || LA42_0 == UK_WHILE) )
    		    {
    		        // Any other statement-starting token listed in the condition above goes to
    		        // statement, including SEMI, literals, keywords and UK_DEFAULT.
    		        alt42 = 2;
    		    }
    		    else 
    		    {
    		        // A first token outside every set cannot start either choice, so the rule
    		        // fails here.
    		        if ( state.backtracking > 0 ) {state.failed = true; return retval;}
    		        NoViableAltException nvae_d42s0 =
    		            new NoViableAltException("", 113, 0, input, 1);

    		        throw nvae_d42s0;
    		    }
    		}
    		finally 
    		{
    		}
    		switch (alt42) 
    		{
    			case 1 :
    			    {
    			    // The nil root with one child collapses in RulePostProcessing, so the result
    			    // is statementBlock's own tree, unchanged.
    			    root_0 = (CommonTree)adaptor.Nil();

    			    PushFollow(Follow._statementBlock_in_statementOrBlock5377);
    			    statementBlock246 = statementBlock();
    			    PopFollow();
    			    if (state.failed) return retval;
    			    if ( state.backtracking == 0 ) adaptor.AddChild(root_0, statementBlock246.Tree);

    			    }
    			    break;
    			case 2 :
    			    {
    			    // Same as the block case: the caller receives statement's tree directly,
    			    // without a wrapping node.
    			    root_0 = (CommonTree)adaptor.Nil();

    			    PushFollow(Follow._statement_in_statementOrBlock5382);
    			    statement247 = statement();
    			    PopFollow();
    			    if (state.failed) return retval;
    			    if ( state.backtracking == 0 ) adaptor.AddChild(root_0, statement247.Tree);

    			    }
    			    break;

    		}
    		// Stop is the last token the chosen sub-rule consumed, so the recorded range matches
    		// that sub-rule's extent.
    		retval.Stop = (CommonToken)input.LT(-1);

    		if ( (state.backtracking==0) )
    		{	retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
    			adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
    		}
    	}
		catch (RecognitionException re) 
    	{
    	    ReportError(re);
    	    Recover(input,re);
    	    // When the lookahead finds no match, nothing has been consumed, so the error node may
    	    // span little beyond Start.
    	    retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), re);

    	}
		finally 
    	{
    	}
    	return retval;
    }

}
}
