/*
 * Parses the statements of UnrealScript function and state bodies into CommonTree nodes, one
 * method per grammar rule. statement picks a rule from the next token, running a syntactic
 * predicate for an identifier, goto or switch. The control rules recurse through statementOrBlock
 * and the expression rules. Every rule shares the parser's input, state and adaptor, and builds
 * nodes only while state.backtracking is 0. While backtracking, a mismatch sets state.failed and
 * the rule returns at once; otherwise it throws, and the catch of each rule that matches tokens
 * reports, recovers and returns an error node.
 */
#pragma warning disable 168, 219
#pragma warning disable 162

using System.Collections.Generic;

using Antlr.Runtime;
using Antlr.Runtime.Tree;
using Antlr.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
public partial class UcGrammarParser : AntlrParser {

	// $ANTLR start "statement"
	// UcGrammar.g:816:1: statement : ( emptyStatement | functionLocal | ( IDENTIFIER COLON )=> labelStatement | ( UK_GOTO )=> gotoStatement | ifStatement | forStatement | foreachStatement | returnStatement | whileStatement | doStatement | ( UK_SWITCH )=> switchStatement | expressionStatement );
	/// <summary>
	/// Parses one statement of a function or state body. It is public so that a reformat can start
	/// a parse directly at a statement.
	/// </summary>
	[GrammarRule("statement")]
	public AstParserRuleReturnScope<CommonTree, CommonToken> statement()
	{
		// Start is taken before anything is matched, so both the token boundaries and an error
		// node built in the catch cover the statement from its first token.
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		// root_0 begins as a nil node, a bare list that the sub-rule's tree is added to;
		// RulePostProcessing later lifts its single child out as the result.
		CommonTree root_0 = null;

		AstParserRuleReturnScope<CommonTree, CommonToken> sub = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try
		{
			// The value 12 is never used as it stands: each branch of the test below sets alt600
			// or leaves the method.
			int alt600 = 12;
			int LA600_0 = input.LA(1);

			// The keywords that open a statement decide it alone. An identifier followed by a colon
			// is a label, and everything else that can start an expression is an expression
			// statement.
			if ( (LA600_0 == SEMI) )
			{
				alt600 = 1;
			}
			else if ( (LA600_0 == UK_LOCAL) )
			{
				alt600 = 2;
			}
			else if ( (LA600_0 == IDENTIFIER) && (EvaluatePredicate(synpred26_UcGrammar_fragment)) )
			{
				// Reached only when synpred26 succeeds. An identifier that is not followed by a
				// colon fails this test and falls to the last test, where IDENTIFIER lies in the
				// IDENTIFIER..INC range, so "Begin:" is a label but "Begin = 1;" is an expression
				// statement.
				alt600 = 3;
			}
			else if ( (LA600_0 == UK_GOTO) && (EvaluatePredicate(synpred27_UcGrammar_fragment)) )
			{
				// UK_GOTO also appears in the expression set tested last, so a goto that synpred27
				// rejects is parsed as an expression statement instead of failing here.
				alt600 = 4;
			}
			else if ( (LA600_0 == UK_IF) )
			{
				alt600 = 5;
			}
			else if ( (LA600_0 == UK_FOR) )
			{
				alt600 = 6;
			}
			else if ( (LA600_0 == UK_FOREACH) )
			{
				alt600 = 7;
			}
			else if ( (LA600_0 == UK_RETURN) )
			{
				alt600 = 8;
			}
			else if ( (LA600_0 == UK_WHILE) )
			{
				alt600 = 9;
			}
			else if ( (LA600_0 == UK_DO) )
			{
				alt600 = 10;
			}
			else if ( (LA600_0 == UK_SWITCH) && (EvaluatePredicate(synpred28_UcGrammar_fragment)) )
			{
				// UK_SWITCH lies in the UK_SWITCH..UK_TRUE range of the last test, so when
				// synpred28 fails the switch keyword is read as the start of an expression.
				alt600 = 11;
			}
			else if ( (LA600_0 == DEC || LA600_0 == DIRECTIVE || (LA600_0 >= IDENTIFIER && LA600_0 <= INC) || LA600_0 == INTEGER || LA600_0 == LPAREN || LA600_0 == MINUS || LA600_0 == NOT || LA600_0 == PLUS || LA600_0 == REAL || (LA600_0 >= SQUOTE && LA600_0 <= TILDE) || (LA600_0 >= UK_BOOL && LA600_0 <= UK_BYTE) || LA600_0 == UK_CLASS || (LA600_0 >= UK_CONST && LA600_0 <= UK_DEFAULT) || LA600_0 == UK_DELEGATE || LA600_0 == UK_DOT || (LA600_0 >= UK_ENUM && LA600_0 <= UK_EVENT) || (LA600_0 >= UK_FALSE && LA600_0 <= UK_FLOAT) || LA600_0 == UK_FUNCTION || LA600_0 == UK_GOTO || LA600_0 == UK_INT || LA600_0 == UK_INTERFACE || LA600_0 == UK_NAME || (LA600_0 >= UK_NEW && LA600_0 <= UK_NONE) || LA600_0 == UK_PRIVATE || (LA600_0 >= UK_STATE && LA600_0 <= UK_STRING) || (LA600_0 >= UK_SWITCH && LA600_0 <= UK_TRUE)) )
			{
				// This test must stay last: its token set includes IDENTIFIER, UK_GOTO and
				// UK_SWITCH, and testing it earlier would swallow the label, goto and switch cases
				// before their predicates run.
				alt600 = 12;
			}
			else
			{
				// Inside a predicate no exception is raised; setting state.failed lets the
				// predicate that called statement see the failure and rewind, instead of reporting
				// an error for a guess.
				if (state.backtracking > 0) {state.failed = true; return retval;}
				NoViableAltException nvae_d600s0 =
					new NoViableAltException("", 600, 0, input, 1);

				throw nvae_d600s0;
			}

			// Every alternative passes the tree of its statement rule straight through.
			root_0 = (CommonTree)adaptor.Nil();
			// Each case pushes the follow set of its own call site; the single PopFollow after the
			// switch balances whichever one ran.
			switch (alt600)
			{
			case 1:
				PushFollow(Follow._emptyStatement_in_statement4756);
				sub = emptyStatement();
				break;
			case 2:
				PushFollow(Follow._functionLocal_in_statement4761);
				sub = functionLocal();
				break;
			case 3:
				PushFollow(Follow._labelStatement_in_statement4774);
				sub = labelStatement();
				break;
			case 4:
				PushFollow(Follow._gotoStatement_in_statement4785);
				sub = gotoStatement();
				break;
			case 5:
				PushFollow(Follow._ifStatement_in_statement4790);
				sub = ifStatement();
				break;
			case 6:
				PushFollow(Follow._forStatement_in_statement4795);
				sub = forStatement();
				break;
			case 7:
				PushFollow(Follow._foreachStatement_in_statement4800);
				sub = foreachStatement();
				break;
			case 8:
				PushFollow(Follow._returnStatement_in_statement4805);
				sub = returnStatement();
				break;
			case 9:
				PushFollow(Follow._whileStatement_in_statement4810);
				sub = whileStatement();
				break;
			case 10:
				PushFollow(Follow._doStatement_in_statement4815);
				sub = doStatement();
				break;
			case 11:
				PushFollow(Follow._switchStatement_in_statement4826);
				sub = switchStatement();
				break;
			// By now alt600 is 1 to 12, so the default branch is reached only for 12, the
			// expression statement.
			default:
				PushFollow(Follow._expressionStatement_in_statement4831);
				sub = expressionStatement();
				break;
			}
			PopFollow();
			// A failed sub-rule under backtracking leaves sub without a usable tree, so the method
			// returns before touching sub.Tree.
			if (state.failed) return retval;
			if (state.backtracking == 0) adaptor.AddChild(root_0, sub.Tree);

			// LT(-1) is the last token consumed, so Stop is the final token of the statement, for
			// a label its colon.
			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
				// RulePostProcessing turns the nil root holding one child into that child, so
				// statement returns the sub-rule's own tree rather than a wrapper.
				retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
				adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
			}
		}
		catch (RecognitionException re)
		{
			// Recover skips tokens using the follow sets pushed so far, and the error node spans
			// from Start to the last token consumed, keeping the bad range in the tree.
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		finally
		{
		}
		return retval;
	}
	// $ANTLR end "statement"

	// $ANTLR start "emptyStatement"
	// UcGrammar.g:843:1: emptyStatement : SEMI -> AST_EMPTY[$SEMI] ;
	[GrammarRule("emptyStatement")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> emptyStatement()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken SEMI601 = null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			// Only a semicolon is accepted; anything else fails or throws through Match.
			SEMI601=(CommonToken)Match(input,SEMI,Follow._SEMI_in_emptyStatement4857); if (state.failed) return retval;
			// The lone semicolon stays in the tree as an empty node, so the empty parts of a for
			// header keep their places.
			if (state.backtracking == 0) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(AST_EMPTY, SEMI601));

			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
				retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
				adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
			}
		}
		catch (RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			// As in statement, a failure is turned into an error node over the tokens consumed so
			// far.
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		finally
		{
		}
		return retval;
	}
	// $ANTLR end "emptyStatement"

	// $ANTLR start "labelStatement"
	// UcGrammar.g:846:1: labelStatement : IDENTIFIER COLON -> AST_LABEL[$IDENTIFIER] ;
	[GrammarRule("labelStatement")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> labelStatement()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken IDENTIFIER602 = null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			IDENTIFIER602=(CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_labelStatement4871); if (state.failed) return retval;
			// The colon is matched but not kept; the label node carries only the identifier's
			// token.
			Match(input,COLON,Follow._COLON_in_labelStatement4876); if (state.failed) return retval;
			// "Begin:" becomes a single AST_LABEL node whose text and position come from the Begin
			// token.
			if (state.backtracking == 0) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(AST_LABEL, IDENTIFIER602));

			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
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
	// $ANTLR end "labelStatement"

	// $ANTLR start "gotoStatement"
	// UcGrammar.g:849:1: gotoStatement : UK_GOTO ^ ( IDENTIFIER | name | LPAREN ! name RPAREN ! ) SEMI ! ;
	[GrammarRule("gotoStatement")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> gotoStatement()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken UK_GOTO603 = null;
		CommonToken IDENTIFIER604 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> name605 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			UK_GOTO603=(CommonToken)Match(input,UK_GOTO,Follow._UK_GOTO_in_gotoStatement4888); if (state.failed) return retval;
			// BecomeRoot makes the goto token the root, so the label added below is its only
			// child.
			if (state.backtracking == 0) root_0 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(UK_GOTO603), root_0);

			// The label is a plain identifier in code ("goto Begin;") or a name literal in state
			// code ("goto 'Begin';", "goto('Begin');").
			switch (input.LA(1))
			{
			// A bare identifier label becomes a plain node made from its token.
			case IDENTIFIER:
				IDENTIFIER604=(CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_gotoStatement4895); if (state.failed) return retval;
				if (state.backtracking == 0) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(IDENTIFIER604));
				break;
			// A quote starts a name literal; the tree from name is added as it comes.
			case SQUOTE:
				PushFollow(Follow._name_in_gotoStatement4901);
				name605 = name();
				PopFollow();
				if (state.failed) return retval;
				if (state.backtracking == 0) adaptor.AddChild(root_0, name605.Tree);
				break;
			// The parentheses are matched but not added, so "goto('Begin');" and "goto 'Begin';"
			// both give a goto node with the same name child.
			case LPAREN:
				Match(input,LPAREN,Follow._LPAREN_in_gotoStatement4907); if (state.failed) return retval;
				PushFollow(Follow._name_in_gotoStatement4910);
				name605 = name();
				PopFollow();
				if (state.failed) return retval;
				if (state.backtracking == 0) adaptor.AddChild(root_0, name605.Tree);
				Match(input,RPAREN,Follow._RPAREN_in_gotoStatement4912); if (state.failed) return retval;
				break;
			// Any other token after goto has no alternative; under backtracking it only flags
			// failure, otherwise decision 601 is reported.
			default:
				if (state.backtracking > 0) {state.failed = true; return retval;}
				NoViableAltException nvae_d601s0 =
					new NoViableAltException("", 601, 0, input, 1);

				throw nvae_d601s0;
			}

			// The semicolon is required but dropped from the tree.
			Match(input,SEMI,Follow._SEMI_in_gotoStatement4921); if (state.failed) return retval;

			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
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
	// $ANTLR end "gotoStatement"

	// $ANTLR start "ifStatement"
	// UcGrammar.g:855:1: ifStatement : UK_IF ^ LPAREN ! ep_expression RPAREN ! statementOrBlock ( ( UK_ELSE )=> elseStatement )? -> ^( UK_IF ep_expression ^( AST_THEN statementOrBlock ) ( elseStatement )? ) ;
	[GrammarRule("ifStatement")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> ifStatement()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken UK_IF606 = null;
		CommonToken RPAREN607 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> ep_expression608 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> statementOrBlock609 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> elseStatement610 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		// Parts are first gathered into rewrite streams in the order they are matched; the tree is
		// assembled from them afterwards in the rewrite block.
		RewriteRuleTokenStream stream_UK_IF = new RewriteRuleTokenStream(adaptor,"token UK_IF");
		RewriteRuleSubtreeStream stream_ep_expression = new RewriteRuleSubtreeStream(adaptor,"rule ep_expression");
		RewriteRuleSubtreeStream stream_statementOrBlock = new RewriteRuleSubtreeStream(adaptor,"rule statementOrBlock");
		RewriteRuleSubtreeStream stream_elseStatement = new RewriteRuleSubtreeStream(adaptor,"rule elseStatement");

		try
		{
			UK_IF606=(CommonToken)Match(input,UK_IF,Follow._UK_IF_in_ifStatement4933); if (state.failed) return retval;
			if (state.backtracking == 0) stream_UK_IF.Add(UK_IF606);
			Match(input,LPAREN,Follow._LPAREN_in_ifStatement4936); if (state.failed) return retval;
			PushFollow(Follow._ep_expression_in_ifStatement4939);
			ep_expression608 = ep_expression();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) stream_ep_expression.Add(ep_expression608.Tree);
			// The closing parenthesis is kept in RPAREN607 so the AST_THEN node below can take it
			// as its token.
			RPAREN607=(CommonToken)Match(input,RPAREN,Follow._RPAREN_in_ifStatement4941); if (state.failed) return retval;
			PushFollow(Follow._statementOrBlock_in_ifStatement4944);
			statementOrBlock609 = statementOrBlock();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) stream_statementOrBlock.Add(statementOrBlock609.Tree);

			// ( ( UK_ELSE )=> elseStatement )?
			// An else always binds to the nearest if that has none yet.
			int alt602 = 2;
			// The else branch is taken only when its predicate also succeeds; otherwise alt602
			// stays 2 and the if has no else child.
			if ( (input.LA(1) == UK_ELSE) && (EvaluatePredicate(synpred29_UcGrammar_fragment)) )
			{
				alt602 = 1;
			}
			switch (alt602)
			{
			case 1:
				PushFollow(Follow._elseStatement_in_ifStatement4959);
				elseStatement610 = elseStatement();
				PopFollow();
				if (state.failed) return retval;
				if (state.backtracking == 0) stream_elseStatement.Add(elseStatement610.Tree);
				break;
			}

			// AST REWRITE
			// elements:          UK_IF, ep_expression, statementOrBlock, elseStatement
			if (state.backtracking == 0)
			{
				// The order-of-match tree in root_0 is discarded and a fresh nil root is built for
				// the rewritten shape.
				retval.Tree = root_0;
				root_0 = (CommonTree)adaptor.Nil();
				// -> ^( UK_IF ep_expression ^( AST_THEN statementOrBlock ) ( elseStatement )? )
				{
					CommonTree root_1 = (CommonTree)adaptor.Nil();
					// "if (a) b; else c;" becomes ^(if a ^(AST_THEN b) ^(else c)); the condition
					// is always the first child and AST_THEN the second.
					root_1 = (CommonTree)adaptor.BecomeRoot(stream_UK_IF.NextNode(), root_1);
					adaptor.AddChild(root_1, stream_ep_expression.NextTree());
					{
						// The AST_THEN node takes the closing parenthesis, so the branch starts
						// right after the condition.
						CommonTree root_2 = (CommonTree)adaptor.Nil();
						root_2 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_THEN, RPAREN607), root_2);
						adaptor.AddChild(root_2, stream_statementOrBlock.NextTree());
						adaptor.AddChild(root_1, root_2);
					}
					// The else child is added only when one was matched, so an if has two or three
					// children.
					if (stream_elseStatement.HasNext)
					{
						adaptor.AddChild(root_1, stream_elseStatement.NextTree());
					}
					// Reset rewinds the else stream's cursor after its single use.
					stream_elseStatement.Reset();
					adaptor.AddChild(root_0, root_1);
				}
				retval.Tree = root_0;
			}

			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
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
	// $ANTLR end "ifStatement"

	// $ANTLR start "elseStatement"
	// UcGrammar.g:860:1: elseStatement : UK_ELSE ^ statementOrBlock ;
	[GrammarRule("elseStatement")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> elseStatement()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken UK_ELSE611 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> statementOrBlock612 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			UK_ELSE611=(CommonToken)Match(input,UK_ELSE,Follow._UK_ELSE_in_elseStatement4974); if (state.failed) return retval;
			// The else token becomes the root and the branch its only child.
			if (state.backtracking == 0) root_0 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(UK_ELSE611), root_0);
			PushFollow(Follow._statementOrBlock_in_elseStatement4977);
			statementOrBlock612 = statementOrBlock();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) adaptor.AddChild(root_0, statementOrBlock612.Tree);

			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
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
	// $ANTLR end "elseStatement"

	// $ANTLR start "forStatement"
	// UcGrammar.g:863:1: forStatement : UK_FOR ^ LPAREN ! ( expressionStatement | emptyStatement ) ( expressionStatement | emptyStatement ) ( ep_expression | emptyExpression ) RPAREN ! statementOrBlock ;
	[GrammarRule("forStatement")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> forStatement()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken UK_FOR613 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> part = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			UK_FOR613=(CommonToken)Match(input,UK_FOR,Follow._UK_FOR_in_forStatement4988); if (state.failed) return retval;
			// The for token becomes the root; the parentheses and the third part's lack of a
			// semicolon leave no trace in the tree.
			if (state.backtracking == 0) root_0 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(UK_FOR613), root_0);
			Match(input,LPAREN,Follow._LPAREN_in_forStatement4993); if (state.failed) return retval;

			// The initializer and the condition each end with their semicolon. An empty part
			// leaves an AST_EMPTY child, so the four children always stand in the same order:
			// initializer, condition, step, body.
			if (input.LA(1) == SEMI)
			{
				// A semicolon right after the parenthesis is an empty initializer, and
				// emptyStatement consumes that semicolon.
				PushFollow(Follow._emptyStatement_in_forStatement5001);
				part = emptyStatement();
			}
			else
			{
				PushFollow(Follow._expressionStatement_in_forStatement4999);
				part = expressionStatement();
			}
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) adaptor.AddChild(root_0, part.Tree);

			// Same choice for the condition: "for (i = 0; ; i++)" gets an AST_EMPTY second child.
			if (input.LA(1) == SEMI)
			{
				PushFollow(Follow._emptyStatement_in_forStatement5007);
				part = emptyStatement();
			}
			else
			{
				PushFollow(Follow._expressionStatement_in_forStatement5005);
				part = expressionStatement();
			}
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) adaptor.AddChild(root_0, part.Tree);

			// The step part has no semicolon, so a closing parenthesis means it is empty; "for
			// (;;) x;" yields three AST_EMPTY children before the body.
			if (input.LA(1) == RPAREN)
			{
				PushFollow(Follow._emptyExpression_in_forStatement5013);
				part = emptyExpression();
			}
			else
			{
				PushFollow(Follow._ep_expression_in_forStatement5011);
				part = ep_expression();
			}
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) adaptor.AddChild(root_0, part.Tree);

			// The closing parenthesis is matched and dropped; the body is always the fourth child.
			Match(input,RPAREN,Follow._RPAREN_in_forStatement5018); if (state.failed) return retval;
			PushFollow(Follow._statementOrBlock_in_forStatement5023);
			part = statementOrBlock();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) adaptor.AddChild(root_0, part.Tree);

			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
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
	// $ANTLR end "forStatement"

	// $ANTLR start "emptyExpression"
	// UcGrammar.g:871:1: emptyExpression : -> AST_EMPTY ;
	[GrammarRule("emptyExpression")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> emptyExpression()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		// Nothing is matched here, so no RecognitionException can arise and there is no catch.
		try
		{
			// Nothing is consumed; the node only holds the place of the missing part.
			root_0 = (CommonTree)adaptor.Nil();
			// The node is made from a type and text, not a token, so it carries no source position
			// of its own.
			if (state.backtracking == 0) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(AST_EMPTY, "AST_EMPTY"));

			// With nothing consumed, Stop is the token before Start, and the token boundaries are
			// not set for this node.
			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
				retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			}
		}
		finally
		{
		}
		return retval;
	}
	// $ANTLR end "emptyExpression"

	// $ANTLR start "foreachStatement"
	// UcGrammar.g:874:1: foreachStatement : UK_FOREACH ^ ep_prefix_expression statementOrBlock ;
	[GrammarRule("foreachStatement")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> foreachStatement()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken UK_FOREACH614 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> ep_prefix_expression615 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> statementOrBlock616 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			UK_FOREACH614=(CommonToken)Match(input,UK_FOREACH,Follow._UK_FOREACH_in_foreachStatement5064); if (state.failed) return retval;
			// The foreach token is the root; the iterator expression and the body are its two
			// children, in that order.
			if (state.backtracking == 0) root_0 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(UK_FOREACH614), root_0);
			// The iterator call ("AllActors(class'Pawn', P)") is a prefix expression, so the
			// body's braces are not taken for part of it.
			PushFollow(Follow._ep_prefix_expression_in_foreachStatement5069);
			ep_prefix_expression615 = ep_prefix_expression();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) adaptor.AddChild(root_0, ep_prefix_expression615.Tree);
			PushFollow(Follow._statementOrBlock_in_foreachStatement5076);
			statementOrBlock616 = statementOrBlock();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) adaptor.AddChild(root_0, statementOrBlock616.Tree);

			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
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
	// $ANTLR end "foreachStatement"

	// $ANTLR start "returnStatement"
	// UcGrammar.g:877:1: returnStatement : UK_RETURN ^ ( ep_expression )? SEMI ! ;
	[GrammarRule("returnStatement")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> returnStatement()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken UK_RETURN617 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> ep_expression618 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			UK_RETURN617=(CommonToken)Match(input,UK_RETURN,Follow._UK_RETURN_in_returnStatement5090); if (state.failed) return retval;
			if (state.backtracking == 0) root_0 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(UK_RETURN617), root_0);
			// ( ep_expression )?
			if (input.LA(1) != SEMI)
			{
				// "return;" leaves the return node with no children; any other token after return
				// is parsed as an expression, so "return x;" gives ^(return x).
				PushFollow(Follow._ep_expression_in_returnStatement5095);
				ep_expression618 = ep_expression();
				PopFollow();
				if (state.failed) return retval;
				if (state.backtracking == 0) adaptor.AddChild(root_0, ep_expression618.Tree);
			}
			// The semicolon is required after either form and is dropped from the tree.
			Match(input,SEMI,Follow._SEMI_in_returnStatement5100); if (state.failed) return retval;

			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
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
	// $ANTLR end "returnStatement"

	// $ANTLR start "whileStatement"
	// UcGrammar.g:880:1: whileStatement : UK_WHILE ^ LPAREN ! ep_expression RPAREN ! statementOrBlock ;
	[GrammarRule("whileStatement")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> whileStatement()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken UK_WHILE619 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> ep_expression620 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> statementOrBlock621 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			UK_WHILE619=(CommonToken)Match(input,UK_WHILE,Follow._UK_WHILE_in_whileStatement5112); if (state.failed) return retval;
			// The while token becomes the root with the condition and then the body as children;
			// the parentheses are dropped.
			if (state.backtracking == 0) root_0 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(UK_WHILE619), root_0);
			Match(input,LPAREN,Follow._LPAREN_in_whileStatement5115); if (state.failed) return retval;
			PushFollow(Follow._ep_expression_in_whileStatement5118);
			ep_expression620 = ep_expression();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) adaptor.AddChild(root_0, ep_expression620.Tree);
			Match(input,RPAREN,Follow._RPAREN_in_whileStatement5120); if (state.failed) return retval;
			PushFollow(Follow._statementOrBlock_in_whileStatement5123);
			statementOrBlock621 = statementOrBlock();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) adaptor.AddChild(root_0, statementOrBlock621.Tree);

			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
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
	// $ANTLR end "whileStatement"

	// $ANTLR start "doStatement"
	// UcGrammar.g:883:1: doStatement : UK_DO ^ statementOrBlock UK_UNTIL ! LPAREN ! ep_expression RPAREN ! ( SEMI ! )? ;
	[GrammarRule("doStatement")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> doStatement()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken UK_DO622 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> statementOrBlock623 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> ep_expression624 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			UK_DO622=(CommonToken)Match(input,UK_DO,Follow._UK_DO_in_doStatement5138); if (state.failed) return retval;
			// The body is added before the condition, so a do node's children are body then
			// condition, in source order.
			if (state.backtracking == 0) root_0 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(UK_DO622), root_0);
			PushFollow(Follow._statementOrBlock_in_doStatement5141);
			statementOrBlock623 = statementOrBlock();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) adaptor.AddChild(root_0, statementOrBlock623.Tree);
			// until and the parentheses are required but left out of the tree.
			Match(input,UK_UNTIL,Follow._UK_UNTIL_in_doStatement5144); if (state.failed) return retval;
			Match(input,LPAREN,Follow._LPAREN_in_doStatement5147); if (state.failed) return retval;
			PushFollow(Follow._ep_expression_in_doStatement5150);
			ep_expression624 = ep_expression();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) adaptor.AddChild(root_0, ep_expression624.Tree);
			Match(input,RPAREN,Follow._RPAREN_in_doStatement5152); if (state.failed) return retval;
			// ( SEMI ! )?
			// The compiler takes "until (x)" with or without a semicolon after it.
			if (input.LA(1) == SEMI)
			{
				// The semicolon is consumed when present and never added to the tree.
				Match(input,SEMI,Follow._SEMI_in_doStatement5158); if (state.failed) return retval;
			}

			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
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
	// $ANTLR end "doStatement"

	// $ANTLR start "switchStatement"
	// UcGrammar.g:886:1: switchStatement : UK_SWITCH ^ LPAREN ! ep_expression RPAREN ! LBRACE ! ( defaultSection | caseSection )* RBRACE ! ;
	[GrammarRule("switchStatement")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> switchStatement()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken UK_SWITCH625 = null;
		CommonToken LBRACE626 = null;
		CommonToken RBRACE627 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> ep_expression628 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> section = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			UK_SWITCH625=(CommonToken)Match(input,UK_SWITCH,Follow._UK_SWITCH_in_switchStatement5170); if (state.failed) return retval;
			// The switch token becomes the root: its first child is the tested expression and each
			// later child is one section.
			if (state.backtracking == 0) root_0 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(UK_SWITCH625), root_0);
			Match(input,LPAREN,Follow._LPAREN_in_switchStatement5175); if (state.failed) return retval;
			PushFollow(Follow._ep_expression_in_switchStatement5180);
			ep_expression628 = ep_expression();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) adaptor.AddChild(root_0, ep_expression628.Tree);
			Match(input,RPAREN,Follow._RPAREN_in_switchStatement5184); if (state.failed) return retval;
			// The opening brace is not added to the tree; it is kept only to be paired with the
			// closing brace below.
			LBRACE626=(CommonToken)Match(input,LBRACE,Follow._LBRACE_in_switchStatement5189); if (state.failed) return retval;

			// ( defaultSection | caseSection )*
			while (true)
			{
				// alt603 stays 3 for any token that opens neither a default nor a case section,
				// which ends the loop.
				int alt603 = 3;
				int LA603_0 = input.LA(1);

				if ( (LA603_0 == UK_DEFAULT) )
				{
					alt603 = 1;
				}
				else if ( (LA603_0 == UK_CASE) )
				{
					alt603 = 2;
				}

				// Sections are added in source order and may repeat or mix freely; "switch (x) {}"
				// yields a switch node with only the expression child.
				if (alt603 == 1)
				{
					PushFollow(Follow._defaultSection_in_switchStatement5196);
					section = defaultSection();
				}
				else if (alt603 == 2)
				{
					PushFollow(Follow._caseSection_in_switchStatement5202);
					section = caseSection();
				}
				else
				{
					break;
				}
				// One PopFollow serves whichever section rule ran.
				PopFollow();
				if (state.failed) return retval;
				if (state.backtracking == 0) adaptor.AddChild(root_0, section.Tree);
			}

			// Any token that ends the loop other than a closing brace fails here.
			RBRACE627=(CommonToken)Match(input,RBRACE,Follow._RBRACE_in_switchStatement5211); if (state.failed) return retval;
			if (state.backtracking == 0)
			{
				// The brace pair is handed to Match only outside backtracking, so a speculative
				// parse leaves no trace of it.
				Match(LBRACE626, RBRACE627);
			}

			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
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
	// $ANTLR end "switchStatement"
}
}
