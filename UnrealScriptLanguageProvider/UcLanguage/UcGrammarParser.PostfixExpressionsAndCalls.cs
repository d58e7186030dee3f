/*
 * Turns the postfix part of UnrealScript expressions, call argument lists, built-in casts, quoted
 * names and keyword types into ANTLR trees. Rules note their first token, match their parts while
 * pushing follow sets for recovery, and build nodes only when state.backtracking is zero, so
 * predicate trial parses leave no trees or side effects. A mismatch in a trial sets state.failed
 * and unwinds through early returns; outside a trial the catch reports it, resyncs and returns an
 * error node. On a call the method tip hears, in order, the function name, the opening
 * parenthesis, each comma and the closing parenthesis.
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

	// $ANTLR start "ep_postfix_expression"
	// UcGrammar.g:1186:1: ep_postfix_expression : ep_root_expression ( DOT ( ( UK_STATIC DOT )=> UK_STATIC DOT ep_primary_expression | ( UK_DEFAULT DOT )=> UK_DEFAULT DOT ep_primary_expression | ( UK_CONST DOT )=> UK_CONST DOT ep_primary_expression | ep_primary_expression | EOF ) | ( LPAREN )=> callArgumentList | ( LBRACKET )=> LBRACKET ep_expression RBRACKET | ( INC )=> INC | ( DEC )=> DEC )* ;
	/// <summary>
	/// Parses a root expression followed by any number of member accesses, calls, indexes and
	/// postfix ++/--. Each suffix wraps the tree built so far: "a.b" gives ^(AST_MEMBER a b),
	/// "a.static.b" gives ^(AST_MEMBER a ^(UK_STATIC b)), "f(x)" gives ^(AST_CALL f ^(AST_ARGS x)),
	/// "a[i]" gives ^(AST_INDEX a i) and "i++" gives ^(AST_POSTINC i).
	/// </summary>
	[GrammarRule("ep_postfix_expression")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> ep_postfix_expression()
	{
		// The scope carries Start, Stop and Tree back to the caller; Start is the first lookahead
		// token, read before anything is consumed.
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken DOT630 = null;
		CommonToken qualifier631 = null;
		CommonToken EOF632 = null;
		CommonToken LBRACKET633 = null;
		CommonToken op634 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> ep_root_expression635 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> ep_primary_expression636 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> callArgumentList637 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> ep_expression638 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		// The tree built so far; every suffix makes it the first child of a new node.
		CommonTree current = null;

		try
		{
			PushFollow(Follow._ep_root_expression_in_ep_postfix_expression5567);
			// The root expression is parsed first and ends up as the innermost node of the whole
			// suffix chain.
			ep_root_expression635 = ep_root_expression();
			PopFollow();
			// In a failed trial parse the rule returns at once with state.failed set, so the
			// caller learns of the failure without an exception.
			if (state.failed) return retval;
			// During a predicate trial current stays null, and every later use of it is also
			// skipped while backtracking.
			if (state.backtracking == 0) current = (CommonTree)ep_root_expression635.Tree;

			// Each pass takes one suffix and the loop ends at the first token that starts none, so
			// "a.b[i]++" takes three passes and builds ^(AST_POSTINC ^(AST_INDEX ^(AST_MEMBER a b)
			// i)).
			while (true)
			{
				// 6 stands for no suffix; the tests below only ever choose 1 to 4, and the loop
				// exits when the value is still 6.
				int alt604 = 6;
				int LA604_0 = input.LA(1);

				// A dot is taken without a predicate, so any dot after an expression continues the
				// chain, even one followed only by EOF.
				if ( (LA604_0 == DOT) )
				{
					alt604 = 1;
				}
				else if ( (LA604_0 == LPAREN) && (EvaluatePredicate(synpred37_UcGrammar_fragment)) )
				{
					// Parenthesis, bracket, ++ and -- are taken only when their one-token
					// predicate holds, which EvaluatePredicate checks with a trial parse.
					alt604 = 2;
				}
				else if ( (LA604_0 == LBRACKET) && (EvaluatePredicate(synpred38_UcGrammar_fragment)) )
				{
					alt604 = 3;
				}
				else if ( (LA604_0 == INC) && (EvaluatePredicate(synpred39_UcGrammar_fragment)) )
				{
					alt604 = 4;
				}
				else if ( (LA604_0 == DEC) && (EvaluatePredicate(synpred40_UcGrammar_fragment)) )
				{
					// INC and DEC share alternative 4; the case body tells them apart through
					// LA604_0.
					alt604 = 4;
				}

				if (alt604 == 6)
					break;

				// node is the new root for this pass and right its second child; right stays null
				// for ++ and --, which wrap current alone.
				CommonTree right = null;
				CommonTree node = null;
				switch (alt604)
				{
				case 1:
					// DOT ( ... )
					{
					// The dot token is kept so the AST_MEMBER node can be placed at it.
					DOT630=(CommonToken)Match(input,DOT,Follow._DOT_in_ep_postfix_expression5584); if (state.failed) return retval;

					// 4 is only a starting value; the tests below always settle on 1, 2 or 3.
					int alt605 = 4;
					int LA605_0 = input.LA(1);
					// static, default and const qualify the member only when a second dot
					// follows; otherwise they are names in their own right.
					if ( (LA605_0 == UK_STATIC) && (EvaluatePredicate(synpred34_UcGrammar_fragment)) )
					{
						alt605 = 1;
					}
					else if ( (LA605_0 == UK_DEFAULT) && (EvaluatePredicate(synpred35_UcGrammar_fragment)) )
					{
						alt605 = 1;
					}
					else if ( (LA605_0 == UK_CONST) && (EvaluatePredicate(synpred36_UcGrammar_fragment)) )
					{
						alt605 = 1;
					}
					else if ( (LA605_0 == EOF) )
					{
						// A trailing dot at the end of the text ("Owner.") is what the editor
						// sends for member completion.
						alt605 = 3;
					}
					else
					{
						// Anything else after the dot, including static, default or const with no
						// second dot, is parsed as a plain member.
						alt605 = 2;
					}

					switch (alt605)
					{
					case 1:
						// The qualifier token is captured before it is matched because it becomes
						// the root of the right-hand subtree.
						qualifier631 = (CommonToken)input.LT(1);
						// LA605_0 still holds the qualifier seen before matching, so it selects
						// which token type and which fixed follow set each branch uses.
						if (LA605_0 == UK_STATIC)
						{
							Match(input,UK_STATIC,Follow._UK_STATIC_in_ep_postfix_expression5599); if (state.failed) return retval;
							Match(input,DOT,Follow._DOT_in_ep_postfix_expression5601); if (state.failed) return retval;
							PushFollow(Follow._ep_primary_expression_in_ep_postfix_expression5603);
						}
						else if (LA605_0 == UK_DEFAULT)
						{
							Match(input,UK_DEFAULT,Follow._UK_DEFAULT_in_ep_postfix_expression5633); if (state.failed) return retval;
							Match(input,DOT,Follow._DOT_in_ep_postfix_expression5635); if (state.failed) return retval;
							PushFollow(Follow._ep_primary_expression_in_ep_postfix_expression5637);
						}
						else
						{
							Match(input,UK_CONST,Follow._UK_CONST_in_ep_postfix_expression5667); if (state.failed) return retval;
							Match(input,DOT,Follow._DOT_in_ep_postfix_expression5669); if (state.failed) return retval;
							PushFollow(Follow._ep_primary_expression_in_ep_postfix_expression5671);
						}
						// All three qualifier branches share this one call, each using the follow
						// set it pushed.
						ep_primary_expression636 = ep_primary_expression();
						PopFollow();
						if (state.failed) return retval;
						if (state.backtracking == 0)
						{
							right = (CommonTree)adaptor.Nil();
							// right starts as an empty nil list and the qualifier becomes its
							// root, so "a.default.b" yields right = ^(UK_DEFAULT b) and then
							// ^(AST_MEMBER a ^(UK_DEFAULT b)).
							right = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(qualifier631), right);
							adaptor.AddChild(right, ep_primary_expression636.Tree);
						}
						break;
					case 2:
						PushFollow(Follow._ep_primary_expression_in_ep_postfix_expression5693);
						ep_primary_expression636 = ep_primary_expression();
						PopFollow();
						if (state.failed) return retval;
						if (state.backtracking == 0) right = (CommonTree)ep_primary_expression636.Tree;
						break;
					case 3:
						EOF632=(CommonToken)Match(input,EOF,Follow._EOF_in_ep_postfix_expression5715); if (state.failed) return retval;
						// The AST_MISSING node takes the EOF token for its position, so "Owner."
						// yields ^(AST_MEMBER Owner AST_MISSING) with the missing member sitting
						// at the end of the text.
						if (state.backtracking == 0) right = (CommonTree)adaptor.Create(AST_MISSING, EOF632);
						break;
					}

					// The member node is positioned at the dot token rather than at either name.
					if (state.backtracking == 0) node = (CommonTree)adaptor.Create(AST_MEMBER, DOT630);
					}
					break;
				case 2:
					// ( LPAREN )=> callArgumentList
					{
					// The name right before the parenthesis is the called function, for the
					// method tip.
					if (state.backtracking == 0) StartFunctionCall(input.LT(-1));
					PushFollow(Follow._callArgumentList_in_ep_postfix_expression5749);
					callArgumentList637 = callArgumentList();
					PopFollow();
					if (state.failed) return retval;
					if (state.backtracking == 0)
					{
						right = (CommonTree)callArgumentList637.Tree;
						// The call node is placed at the token where the argument list starts, its
						// opening parenthesis, and gets the ^(AST_ARGS ...) tree as its second
						// child.
						node = (CommonTree)adaptor.Create(AST_CALL, (IToken)callArgumentList637.Start);
					}
					}
					break;
				case 3:
					// ( LBRACKET )=> LBRACKET ep_expression RBRACKET
					{
					// An index holds exactly one expression between the brackets; the opening
					// bracket only gives the AST_INDEX node its position.
					LBRACKET633=(CommonToken)Match(input,LBRACKET,Follow._LBRACKET_in_ep_postfix_expression5777); if (state.failed) return retval;
					PushFollow(Follow._ep_expression_in_ep_postfix_expression5779);
					ep_expression638 = ep_expression();
					PopFollow();
					if (state.failed) return retval;
					Match(input,RBRACKET,Follow._RBRACKET_in_ep_postfix_expression5781); if (state.failed) return retval;
					if (state.backtracking == 0)
					{
						right = (CommonTree)ep_expression638.Tree;
						node = (CommonTree)adaptor.Create(AST_INDEX, LBRACKET633);
					}
					}
					break;
				case 4:
					// ( INC )=> INC | ( DEC )=> DEC
					{
					// The operator token is read before it is matched so the postfix node can be
					// placed at it.
					op634 = (CommonToken)input.LT(1);
					if (LA604_0 == INC)
					{
						Match(input,INC,Follow._INC_in_ep_postfix_expression5812); if (state.failed) return retval;
					}
					else
					{
						Match(input,DEC,Follow._DEC_in_ep_postfix_expression5837); if (state.failed) return retval;
					}
					// LA604_0 is the lookahead taken before matching, so it still says whether the
					// operator was ++ or --.
					if (state.backtracking == 0) node = (CommonTree)adaptor.Create(LA604_0 == INC ? AST_POSTINC : AST_POSTDEC, op634);
					}
					break;
				}

				if (state.backtracking == 0)
				{
					// Making node the root of an empty list leaves it childless; current is then
					// added first and right, when present, second, which nests each suffix around
					// everything parsed before it.
					node = (CommonTree)adaptor.BecomeRoot(node, adaptor.Nil());
					adaptor.AddChild(node, current);
					// right is null only for ++ and --, whose node ends up with current as its
					// single child.
					if (right != null)
						adaptor.AddChild(node, right);
					current = node;
				}
			}

			if (state.backtracking == 0)
			{
				// Wrapping current in a nil list lets RulePostProcessing hand back current itself,
				// so a bare root expression with no suffix returns its own tree unchanged.
				root_0 = (CommonTree)adaptor.Nil();
				adaptor.AddChild(root_0, current);
			}

			// Stop is the last token consumed, which is the end of the final suffix.
			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
				retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
				// The token boundaries give the finished tree the span from Start to Stop.
				adaptor.SetTokenBoundaries(retval.Tree, retval.Start, retval.Stop);
			}
		}
		catch (RecognitionException re)
		{
			// ReportError records the error, Recover consumes tokens until one in the follow set,
			// and the error node spans Start to the last consumed token so the caller still
			// receives a tree.
			ReportError(re);
			Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		finally
		{
		}
		return retval;
	}
	// $ANTLR end "ep_postfix_expression"

	// $ANTLR start "ep_class_name"
	// UcGrammar.g:1414:1: ep_class_name : varName ;
	/// <summary>
	/// The class part of an object reference such as Texture2D'Pkg.Tex'. It is a plain name, so
	/// its tree is the varName node itself.
	/// </summary>
	[GrammarRule("ep_class_name")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> ep_class_name()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		AstParserRuleReturnScope<CommonTree, CommonToken> varName640 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try
		{
			// The nil root collects a single child and RulePostProcessing returns that child, so
			// the result is the varName tree itself.
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._varName_in_ep_class_name6402);
			varName640 = varName();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) adaptor.AddChild(root_0, varName640.Tree);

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
			// As in every rule here, the error node stands in for the class name so parsing can
			// continue.
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		finally
		{
		}
		return retval;
	}
	// $ANTLR end "ep_class_name"

	// $ANTLR start "simpleCast"
	// UcGrammar.g:1420:1: simpleCast : simpleCastType LPAREN ep_expression RPAREN -> ^( AST_CAST simpleCastType ep_expression ) ;
	/// <summary>
	/// A cast to a built-in type, such as int(F) or name(S), giving ^(AST_CAST type expression)
	/// like the class&lt;T&gt;(expression) cast.
	/// </summary>
	[GrammarRule("simpleCast")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> simpleCast()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken LPAREN641 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> simpleCastType642 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> ep_expression643 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		// These streams collect the matched pieces for the rewrite; the parentheses are gathered
		// but are left out of the final tree.
		RewriteRuleTokenStream stream_LPAREN = new RewriteRuleTokenStream(adaptor,"token LPAREN");
		RewriteRuleTokenStream stream_RPAREN = new RewriteRuleTokenStream(adaptor,"token RPAREN");
		RewriteRuleSubtreeStream stream_simpleCastType = new RewriteRuleSubtreeStream(adaptor,"rule simpleCastType");
		RewriteRuleSubtreeStream stream_ep_expression = new RewriteRuleSubtreeStream(adaptor,"rule ep_expression");

		try
		{
			PushFollow(Follow._simpleCastType_in_simpleCast6462);
			// The keyword comes first; simpleCastType rejects any token outside the built-in type
			// set.
			simpleCastType642 = simpleCastType();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) stream_simpleCastType.Add(simpleCastType642.Tree);
			LPAREN641=(CommonToken)Match(input,LPAREN,Follow._LPAREN_in_simpleCast6466); if (state.failed) return retval;
			if (state.backtracking == 0) stream_LPAREN.Add(LPAREN641);
			PushFollow(Follow._ep_expression_in_simpleCast6474);
			ep_expression643 = ep_expression();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) stream_ep_expression.Add(ep_expression643.Tree);
			CommonToken RPAREN644=(CommonToken)Match(input,RPAREN,Follow._RPAREN_in_simpleCast6478); if (state.failed) return retval;
			if (state.backtracking == 0) stream_RPAREN.Add(RPAREN644);

			// AST REWRITE
			// elements:          simpleCastType, ep_expression
			if (state.backtracking == 0)
			{
				// The rewrite starts from a fresh nil root, so nothing built while matching
				// survives except what the streams hold.
				retval.Tree = root_0;
				root_0 = (CommonTree)adaptor.Nil();
				// -> ^( AST_CAST simpleCastType ep_expression )
				{
					CommonTree root_1 = (CommonTree)adaptor.Nil();
					// AST_CAST is an imaginary node with no token of its own, and its span comes
					// from the token boundaries set below; "int(F)" yields ^(AST_CAST int F).
					root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_CAST, "AST_CAST"), root_1);
					adaptor.AddChild(root_1, stream_simpleCastType.NextTree());
					adaptor.AddChild(root_1, stream_ep_expression.NextTree());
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
	// $ANTLR end "simpleCast"

	// $ANTLR start "simpleCastType"
	// UcGrammar.g:1425:1: simpleCastType : ( UK_BOOL | UK_BYTE | UK_FLOAT | UK_INT | UK_NAME | UK_STRING ) ;
	[GrammarRule("simpleCastType")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> simpleCastType()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken set645 = null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			set645 = (CommonToken)input.LT(1);
			// The range test accepts every token type numbered from UK_BOOL through UK_BYTE, then
			// UK_FLOAT, UK_INT, UK_NAME and UK_STRING by equality.
			if ( (input.LA(1) >= UK_BOOL && input.LA(1) <= UK_BYTE) || input.LA(1) == UK_FLOAT || input.LA(1) == UK_INT || input.LA(1) == UK_NAME || input.LA(1) == UK_STRING )
			{
				input.Consume();
				if (state.backtracking == 0) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(set645));
				// Clearing errorRecovery after a good match lets the next error be reported again,
				// and failed is reset to mark this match a success.
				state.errorRecovery = false;state.failed = false;
			}
			else
			{
				// In a trial parse a mismatch only sets failed; otherwise the exception goes to
				// the catch below for reporting and recovery.
				if (state.backtracking > 0) {state.failed = true; return retval;}
				MismatchedSetException mse = new MismatchedSetException(null,input);
				throw mse;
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
	// $ANTLR end "simpleCastType"

	// $ANTLR start "callArgumentList"
	// UcGrammar.g:1540:1: callArgumentList : LPAREN ( ( RPAREN )=> | callArguments ) RPAREN -> ^( AST_ARGS[$LPAREN] ( callArguments )? ) ;
	/// <summary>
	/// The parenthesized arguments of a call, giving ^(AST_ARGS arg...) with an AST_MISSING child
	/// for each argument left out ("F(a,,c)"). The parentheses and commas go to the method-tip
	/// sink.
	/// </summary>
	[GrammarRule("callArgumentList")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> callArgumentList()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken LPAREN646 = null;
		CommonToken RPAREN647 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> callArguments648 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			LPAREN646=(CommonToken)Match(input,LPAREN,Follow._LPAREN_in_callArgumentList6528); if (state.failed) return retval;
			if (state.backtracking == 0)
			{
				// AST_ARGS becomes the root, placed at the opening parenthesis, before any
				// argument is parsed, and the method tip is told that the list has started.
				root_0 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_ARGS, LPAREN646), root_0);
				StartParameters(LPAREN646);
			}

			// ( ( RPAREN )=> | callArguments )
			if ( !((input.LA(1) == RPAREN) && (EvaluatePredicate(synpred48_UcGrammar_fragment))) )
			{
				// callArguments is entered only when the next token isn't the closing parenthesis,
				// so "F()" yields an AST_ARGS with no children rather than one AST_MISSING.
				PushFollow(Follow._callArguments_in_callArgumentList6552);
				callArguments648 = callArguments();
				PopFollow();
				if (state.failed) return retval;
				// callArguments returns a nil list, and adding a nil tree adds its children, so
				// each argument becomes a direct child of AST_ARGS.
				if (state.backtracking == 0) adaptor.AddChild(root_0, callArguments648.Tree);
			}

			RPAREN647=(CommonToken)Match(input,RPAREN,Follow._RPAREN_in_callArgumentList6558); if (state.failed) return retval;
			if (state.backtracking == 0)
			{
				// These calls come only after the closing parenthesis has matched and only outside
				// backtracking, so a trial parse or a list that raises an error never ends the
				// parameters here.
				EndParameters(RPAREN647);
				Match(LPAREN646, RPAREN647);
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
	// $ANTLR end "callArgumentList"

	// $ANTLR start "callArguments"
	// UcGrammar.g:1547:1: callArguments : ( ( COMMA | RPAREN )=> missingArgument | callArgument ) ( COMMA ( ( COMMA | RPAREN )=> missingArgument | callArgument ) )* ;
	[GrammarRule("callArguments")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> callArguments()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken COMMA649 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> argument650 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			// The first argument has no comma before it; every later one needs a comma, and the
			// loop ends wherever no comma follows.
			bool first = true;
			// For "F(a,,c)": a is a callArgument; after the first comma another comma follows,
			// giving AST_MISSING; after the second comma comes c; then the closing parenthesis
			// ends the loop with children a, AST_MISSING, c.
			while (true)
			{
				if (!first)
				{
					if (input.LA(1) != COMMA)
						break;
					// The comma goes to NextParameter before the following argument is parsed, so
					// the method tip advances as soon as the comma is seen.
					COMMA649=(CommonToken)Match(input,COMMA,Follow._COMMA_in_callArguments6603); if (state.failed) return retval;
					if (state.backtracking == 0) NextParameter(COMMA649);
				}

				// An argument left out is seen from the comma or parenthesis right after it.
				if ( (input.LA(1) == COMMA || input.LA(1) == RPAREN) && (EvaluatePredicate(synpred49_UcGrammar_fragment)) )
				{
					// The two argument rules are pushed with different follow sets depending on
					// whether this is the first argument or a later one.
					PushFollow(first ? Follow._missingArgument_in_callArguments6593 : Follow._missingArgument_in_callArguments6628);
					argument650 = missingArgument();
				}
				else
				{
					PushFollow(first ? Follow._callArgument_in_callArguments6589 : Follow._callArgument_in_callArguments6636);
					argument650 = callArgument();
				}
				PopFollow();
				if (state.failed) return retval;
				// Each argument tree, AST_MISSING included, is added in order, so child positions
				// match argument positions.
				if (state.backtracking == 0) adaptor.AddChild(root_0, argument650.Tree);
				first = false;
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
	// $ANTLR end "callArguments"

	// $ANTLR start "callArgument"
	// UcGrammar.g:1552:1: callArgument : ep_expression ;
	[GrammarRule("callArgument")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> callArgument()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		AstParserRuleReturnScope<CommonTree, CommonToken> ep_expression651 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._ep_expression_in_callArgument6657);
			ep_expression651 = ep_expression();
			PopFollow();
			if (state.failed) return retval;
			// The argument is one full expression, and its tree comes back unwrapped through the
			// nil root.
			if (state.backtracking == 0) adaptor.AddChild(root_0, ep_expression651.Tree);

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
	// $ANTLR end "callArgument"

	// $ANTLR start "missingArgument"
	// UcGrammar.g:1555:1: missingArgument : -> AST_MISSING ;
	[GrammarRule("missingArgument")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> missingArgument()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		try
		{
			// Nothing is consumed; the node stands for the argument that was left out.
			root_0 = (CommonTree)adaptor.Nil();
			// The node carries the text AST_MISSING and has no token of its own.
			if (state.backtracking == 0) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(AST_MISSING, "AST_MISSING"));

			// Since nothing is consumed, Stop is the token before Start; with no token matched, no
			// recognition error can arise in this rule.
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
	// $ANTLR end "missingArgument"

	// $ANTLR start "name"
	// UcGrammar.g:2085:1: name : namevalue ;
	[GrammarRule("name")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> name()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		AstParserRuleReturnScope<CommonTree, CommonToken> namevalue652 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			PushFollow(Follow._namevalue_in_name7931);
			namevalue652 = namevalue();
			PopFollow();
			if (state.failed) return retval;
			// name adds nothing of its own; the result is the AST_NAME node built by namevalue.
			if (state.backtracking == 0) adaptor.AddChild(root_0, namevalue652.Tree);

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
	// $ANTLR end "name"

	// $ANTLR start "namevalue"
	// UcGrammar.g:2090:1: namevalue : SQUOTE ( ( BACKSLASH )? ~ ( SQUOTE | SEMI | LBRACE | RBRACE ) )* SQUOTE -> AST_NAME[$SQUOTE, text] ;
	/// <summary>
	/// A quoted name such as 'Engine.Pawn' or 'None'. The tokens between the quotes, with the
	/// whitespace between them, become the text of one AST_NAME node placed at the opening quote.
	/// </summary>
	[GrammarRule("namevalue")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> namevalue()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken SQUOTE653 = null;
		CommonToken first654 = null;
		CommonToken last655 = null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			// The opening quote is kept because the AST_NAME node is placed at it.
			SQUOTE653=(CommonToken)Match(input,SQUOTE,Follow._SQUOTE_in_namevalue7958); if (state.failed) return retval;

			while (true)
			{
				int LA606_0 = input.LA(1);
				// Tokens are consumed one by one until a quote, semicolon, brace or EOF; stopping
				// at a semicolon or brace keeps an unclosed name from running into the next
				// statement or block, and the closing match below then fails.
				if (LA606_0 == SQUOTE || LA606_0 == SEMI || LA606_0 == LBRACE || LA606_0 == RBRACE || LA606_0 == EOF)
					break;

				// A backslash escapes the token after it, so 'a\'b' keeps its inner quote.
				if (LA606_0 == BACKSLASH)
				{
					// The backslash joins the name range and the token after it is consumed
					// whatever it is; for 'a\'b' the loop takes a, the backslash and the quote,
					// then b, and the next quote ends it.
					CommonToken BACKSLASH656=(CommonToken)Match(input,BACKSLASH,Follow._BACKSLASH_in_namevalue7964); if (state.failed) return retval;
					if (first654 == null) first654 = BACKSLASH656;
					// A backslash right before EOF stops the loop, and the closing-quote match
					// then fails.
					if (input.LA(1) == EOF)
						break;
				}

				// last follows each consumed token, while first is set once, at the first token
				// after the opening quote.
				last655 = (CommonToken)input.LT(1);
				if (first654 == null) first654 = last655;
				input.Consume();
				state.errorRecovery = false;state.failed = false;
			}

			Match(input,SQUOTE,Follow._SQUOTE_in_namevalue7986); if (state.failed) return retval;
			if (state.backtracking == 0)
			{
				// The text is the source of every token from first to last, hidden whitespace
				// included, so 'Engine.Pawn' gives Engine.Pawn; for '' first stays null and the
				// text is empty.
				string text = first654 != null ? input.ToString(first654, last655) : string.Empty;
				// The node takes its type from AST_NAME, its position from the opening quote and
				// its text from the quoted content.
				adaptor.AddChild(root_0, (CommonTree)adaptor.Create(AST_NAME, SQUOTE653, text));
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
	// $ANTLR end "namevalue"

	// $ANTLR start "keywordType"
	// UcGrammar.g:2076:1: keywordType : ( UK_BOOL | UK_BYTE | UK_FLOAT | UK_INT | UK_NAME | UK_STRING ) ;
	/// <summary>
	/// One of the built-in types that are keywords; the keyword token is the type node.
	/// </summary>
	[GrammarRule("keywordType")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> keywordType()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken set657 = null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			set657 = (CommonToken)input.LT(1);
			// This uses the same built-in type set as simpleCastType and tests it the same way.
			if ( (input.LA(1) >= UK_BOOL && input.LA(1) <= UK_BYTE) || input.LA(1) == UK_FLOAT || input.LA(1) == UK_INT || input.LA(1) == UK_NAME || input.LA(1) == UK_STRING )
			{
				input.Consume();
				// The matched keyword token itself becomes the type node, with no wrapper around
				// it.
				if (state.backtracking == 0) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(set657));
				state.errorRecovery = false;state.failed = false;
			}
			else
			{
				if (state.backtracking > 0) {state.failed = true; return retval;}
				MismatchedSetException mse = new MismatchedSetException(null,input);
				throw mse;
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
	// $ANTLR end "keywordType"
}
}
