/*
 * Parses UnrealScript expressions into ANTLR 3 abstract syntax trees, as part of a
 * recursive-descent parser class. standaloneExpression parses one expression and then requires end
 * of input. ep_expression passes straight through to ep_binary_expression. ep_binary_expression
 * collects operand and operator subtrees into a flat list and passes it to CreatePrecedenceTree,
 * whose result becomes the rule's tree. ep_prefix_expression chooses between a prefix operator, a
 * 'new' expression with optional arguments, and a postfix expression. All rules share the parser's
 * input stream, tree adaptor and state; when state.backtracking is above zero the parse is
 * speculative, so no trees are built and failures set state.failed instead of throwing.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
	using Antlr.Runtime;
	using IList 		= System.Collections.IList;
	using ArrayList 	= System.Collections.ArrayList;

	using IDictionary	= System.Collections.IDictionary;
	using Hashtable 	= System.Collections.Hashtable;

	using Antlr.Runtime.Tree;

	// Unreachable code detected.
	#pragma warning disable 0162
	// The variable '...' is assigned but its value is never used.
	#pragma warning disable 219
	// Missing XML comment for publicly visible type or member 'Type_or_Member'
	#pragma warning disable 1591

	public partial class UcGrammarParser : Antlr.VisualStudio.Package.AntlrParser
	{
		/// <summary>
		/// Wraps the single ep_binary_expression subtree under a nil root, which RulePostProcessing
		/// collapses, so the result is that subtree carrying this rule's token boundaries.
		/// </summary>
		[GrammarRule("ep_expression")]
		private AstParserRuleReturnScope<CommonTree, CommonToken> ep_expression()
		{
			AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
			// Start is taken before anything is consumed, so token boundaries and any error node
			// begin at the expression's first token.
			retval.Start = (CommonToken)input.LT(1);
			CommonTree root_0 = default(CommonTree);
			AstParserRuleReturnScope<CommonTree, CommonToken> ep_binary_expression2 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

			try
			{
				// UcGrammar.g:262:3: ( ep_binary_expression )
				// UcGrammar.g:262:5: ep_binary_expression
				{
					// A nil root is a list placeholder that later collapses to its only child.
					root_0 = (CommonTree)adaptor.Nil();

					// PushFollow records the follow set that error recovery inside the nested rule
					// relies on; every PushFollow must be paired with PopFollow.
					PushFollow(Follow._ep_binary_expression_in_ep_expression5393);
					ep_binary_expression2 = ep_binary_expression();
					PopFollow();

					// During backtracking a failed sub-rule sets state.failed rather than
					// throwing, so returning at once passes the failure up to the predicate that
					// started the speculation, with retval.Tree still unset.
					if (state.failed) return retval;

					// Trees are attached only outside backtracking, which keeps speculative parses
					// from allocating nodes.
					if (state.backtracking == 0)
						adaptor.AddChild(root_0, ep_binary_expression2.Tree);
					// LT(-1) is the last token this rule consumed.
					retval.Stop = (CommonToken)input.LT(-1);

					if (state.backtracking == 0)
					{
						retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
						adaptor.SetTokenBoundaries(retval.Tree, (CommonToken) retval.Start, (CommonToken) retval.Stop);
					}

				}

			}
			catch (RecognitionException re)
			{
				// Reports the error and lets Recover consume tokens. The returned error node spans
				// from Start to the last consumed token, so callers still get a tree for bad
				// input.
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
		/// Public entry point for parsing an isolated expression.
		/// </summary>
		[GrammarRule("standaloneExpression")]
		public AstParserRuleReturnScope<CommonTree, CommonToken> standaloneExpression()
		{
			AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
			retval.Start = (CommonToken)input.LT(1);
			CommonTree root_0 = default(CommonTree);
			AstParserRuleReturnScope<CommonTree, CommonToken> ep_expression3 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

			try
			{
				// UcGrammar.g:266:3: ( ep_expression EOF )
				// UcGrammar.g:266:5: ep_expression EOF
				{
					root_0 = (CommonTree)adaptor.Nil();

					PushFollow(Follow._ep_expression_in_standaloneExpression5406);
					ep_expression3 = ep_expression();
					PopFollow();

					if (state.failed) return retval;

					if (state.backtracking == 0)
						adaptor.AddChild(root_0, ep_expression3.Tree);
					// Requiring EOF rejects trailing tokens. For example, in "a + b c" the
					// operator loop stops at c, and this match then raises the error that the
					// catch below reports.
					Match(input,EOF,Follow._EOF_in_standaloneExpression5408); if (state.failed) return retval;
					retval.Stop = (CommonToken)input.LT(-1);

					if (state.backtracking == 0)
					{
						retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
						adaptor.SetTokenBoundaries(retval.Tree, (CommonToken) retval.Start, (CommonToken) retval.Stop);
					}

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

		// $ANTLR start "ep_binary_expression"
		// UcGrammar.g:270:1: ep_binary_expression : ep_prefix_expression ( ep_operator ^ ep_prefix_expression )* -> ^( ep_prefix_expression ep_operator ep_prefix_expression )* ;
		[GrammarRule("ep_binary_expression")]
		private AstParserRuleReturnScope<CommonTree, CommonToken> ep_binary_expression()
		{
			// Parses operand (operator operand)* and keeps every piece in source order instead of
			// nesting the trees as it goes.
			AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
			retval.Start = (CommonToken)input.LT(1);
			CommonTree root_0 = default(CommonTree);
			AstParserRuleReturnScope<CommonTree, CommonToken> ep_prefix_expression4 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
			AstParserRuleReturnScope<CommonTree, CommonToken> ep_prefix_expression5 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
			AstParserRuleReturnScope<CommonTree, CommonToken> ep_operator6 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

			RewriteRuleSubtreeStream stream_ep_prefix_expression = new RewriteRuleSubtreeStream(adaptor, "rule ep_prefix_expression");
			RewriteRuleSubtreeStream stream_ep_operator = new RewriteRuleSubtreeStream(adaptor, "rule ep_operator");

			// Holds trees in source order, for example [a, +, b, *, c] for "a + b * c". Even
			// indexes are operands and odd indexes are operators, and this list alone is what the
			// rewrite below builds from.
			var nodes = new System.Collections.Generic.List<BaseTree>();
	
			try
			{
				// UcGrammar.g:273:3: ( ep_prefix_expression ( ep_operator ^ ep_prefix_expression )* -> ^( ep_prefix_expression ep_operator ep_prefix_expression )* )
				// UcGrammar.g:273:5: ep_prefix_expression ( ep_operator ^ ep_prefix_expression )*
				{
					PushFollow(Follow._ep_prefix_expression_in_ep_binary_expression5429);
					ep_prefix_expression4 = ep_prefix_expression();
					PopFollow();

					if (state.failed) return retval;

					if (state.backtracking == 0) stream_ep_prefix_expression.Add(ep_prefix_expression4.Tree);

					// The first operand always lands at index 0.
					if (state.backtracking == 0) nodes.Add((BaseTree)((ep_prefix_expression4 != null) ? ((CommonTree)ep_prefix_expression4.Tree) : null));

					// UcGrammar.g:274:6: ( ep_operator ^ ep_prefix_expression )*
					try
					{
						while (true)
						{
						    // 2 means leave the loop. It becomes 1 only when the next token can
						    // start an operator.
						    int alt1 = 2;
							try
							{
							    int LA1_0 = input.LA(1);

							    // Token types that can begin ep_operator. Any other token, such as
							    // the EOF that standaloneExpression expects, ends the loop and so
							    // ends the expression.
							    if (((LA1_0 >= 4 && LA1_0 <= 5) || LA1_0 == 7 || LA1_0 == 54 || (LA1_0 >= BITAND && LA1_0 <= COLON) || LA1_0 == DCARET || (LA1_0 >= DIVEQ && LA1_0 <= DIVIDE) || LA1_0 == DOLLAR || (LA1_0 >= EQ && LA1_0 <= EQEQ) || (LA1_0 >= GE && LA1_0 <= GT) || LA1_0 == LE || (LA1_0 >= LSHIFT && LA1_0 <= NEQ) || (LA1_0 >= OR && LA1_0 <= QUES) || (LA1_0 >= RRSHIFT && LA1_0 <= RSHIFTEQ) || (LA1_0 >= TIMES && LA1_0 <= TIMESEQ) || LA1_0 == 129 || LA1_0 == 132 || LA1_0 == 137 || LA1_0 == XOREQ))
							    {
							        alt1 = 1;
							    }
							}
							finally
							{
							}

							switch (alt1)
							{
							case 1:
								// UcGrammar.g:274:8: ep_operator ^ ep_prefix_expression
								{
									// The operator is read before its right operand. If either
									// fails while speculating, the method returns with nothing
									// added to nodes for this pass.
									PushFollow(Follow._ep_operator_in_ep_binary_expression5444);
									ep_operator6 = ep_operator();
									PopFollow();

									if (state.failed) return retval;

									if (state.backtracking == 0) stream_ep_operator.Add(ep_operator6.Tree);

									PushFollow(Follow._ep_prefix_expression_in_ep_binary_expression5451);
									ep_prefix_expression5 = ep_prefix_expression();
									PopFollow();

									if (state.failed) return retval;

									if (state.backtracking == 0) stream_ep_prefix_expression.Add(ep_prefix_expression5.Tree);

									// Operator and operand are appended together only after both
									// have parsed, so the list always has 1 + 2k entries for k
									// operators.
									if (state.backtracking == 0) { nodes.Add((BaseTree)((ep_operator6 != null) ? ((CommonTree)ep_operator6.Tree) : null)); nodes.Add((BaseTree)((ep_prefix_expression5 != null) ? ((CommonTree)ep_prefix_expression5.Tree) : null)); }

								}
								break;

							default:
								// Exits the infinite loop once no operator follows.
								goto loop1;
							}
						}

						loop1:
							;

					}
					finally
					{
					}


					// AST REWRITE
					// elements:          ep_prefix_expression, ep_operator, ep_prefix_expression
					// token labels:      
					// rule labels:       retval
					// token list labels: 
					// rule list labels:  
					// wildcard labels: 
					if (state.backtracking == 0)
					{
						// Whatever was collected under root_0 is discarded. A fresh nil root gets
						// a single child, the tree CreatePrecedenceTree builds from nodes; for a
						// lone operand, nodes holds just that one tree.
						retval.Tree = root_0;
						RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? ((CommonTree)retval.Tree) : null);

						root_0 = (CommonTree)adaptor.Nil();
						adaptor.AddChild(root_0, CreatePrecedenceTree(nodes));

						retval.Tree = root_0;
					}

					// Stop is set after the loop so the boundaries cover the whole operator chain.
					retval.Stop = (CommonToken)input.LT(-1);

					if (state.backtracking == 0)
					{
						// Collapses the nil root so the returned tree is the one
						// CreatePrecedenceTree produced.
						retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
						adaptor.SetTokenBoundaries(retval.Tree, (CommonToken) retval.Start, (CommonToken) retval.Stop);
					}

				}

			}
			catch (RecognitionException re)
			{
				ReportError(re);
				Recover(input,re);
				// Even on error, the node spans from the first operand's token to the last token
				// consumed.
				retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken) retval.Start, input.LT(-1), re);

			}
			finally
			{
			}
			return retval;
		}
		// $ANTLR end "ep_binary_expression"


		// $ANTLR start "ep_prefix_expression"
		// UcGrammar.g:279:1: ep_prefix_expression : ( ep_prefix_operator ^ ep_prefix_expression | ep_postfix_expression | 'new' ( LPAREN RPAREN | callArgumentList )? ep_prefix_expression );
		[GrammarRule("ep_prefix_expression")]
		private AstParserRuleReturnScope<CommonTree, CommonToken> ep_prefix_expression()
		{
			// Picks one of three alternatives from a single token of lookahead and builds a tree
			// rooted at the prefix operator or at 'new', or returns the postfix expression's tree
			// unchanged.
			AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
			retval.Start = (CommonToken)input.LT(1);
			CommonTree root_0 = default(CommonTree);
			CommonToken string_literal10 = default(CommonToken);
			CommonToken LPAREN11 = default(CommonToken);
			AstParserRuleReturnScope<CommonTree, CommonToken> ep_prefix_operator7 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
			AstParserRuleReturnScope<CommonTree, CommonToken> ep_prefix_expression8 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
			AstParserRuleReturnScope<CommonTree, CommonToken> ep_postfix_expression9 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
			AstParserRuleReturnScope<CommonTree, CommonToken> callArgumentList12 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
			AstParserRuleReturnScope<CommonTree, CommonToken> ep_prefix_expression13 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

			CommonTree string_literal10_tree = default(CommonTree);
			CommonTree LPAREN11_tree = default(CommonTree);

			try
			{
				// UcGrammar.g:280:3: ( ep_prefix_operator ^ ep_prefix_expression | ep_postfix_expression | 'new' ( LPAREN RPAREN | callArgumentList )? ep_prefix_expression )
				int alt4=3;
				// Case 1 lists tokens that start a prefix operator, case 2 lists tokens that start
				// a postfix expression, and UK_NEW selects the 'new' form.
				switch ( input.LA(1) ) 
		    	{
		    	case 66:
		    	case INC:
		    	case 96:
		    	case 102:
		    	case 106:
		    	case TILDE:
		    		{
		    		alt4 = 1;
		    		}
		    		break;
		    	case 69:
		    	case IDENTIFIER:
		    	case 85:
		    	case LPAREN:
		    	case 112:
		    	case SQUOTE:
		    	case 120:
		    	case UK_BOOL:
		    	case UK_BYTE:
		    	case UK_CLASS:
		    	case UK_CONST:
		    	case 132:
		    	case UK_DEFAULT:
		    	case 135:
		    	case 137:
		    	case UK_ENUM:
		    	case UK_EVENT:
		    	case UK_FALSE:
		    	case 143:
		    	case UK_FLOAT:
		    	case UK_FUNCTION:
		    	case UK_GOTO:
		    	case UK_INT:
		    	case UK_INTERFACE:
		    	case UK_NAME:
		    	case UK_NONE:
		    	case UK_PRIVATE:
		    	case UK_STATE:
		    	case 165:
		    	case UK_STRING:
		    	case UK_SWITCH:
		    	case UK_TRUE:
		    		{
		    		alt4 = 2;
		    		}
		    		break;
		    	case UK_NEW:
		    		{
		    		alt4 = 3;
		    		}
		    		break;

		    	default:
		    		// With no viable alternative, a speculative parse fails quietly. Otherwise the
		    		// exception is thrown and handled by this method's own catch.
		    		if (state.backtracking > 0) {state.failed = true; return retval;}
		    		NoViableAltException nvae_d4s0 =
		    			new NoViableAltException("", 117, 0, input, 1);

		    		throw nvae_d4s0;
				}

				switch (alt4) 
				{
				case 1:
					// UcGrammar.g:281:5: ep_prefix_operator ^ ep_prefix_expression
					{
						root_0 = (CommonTree)adaptor.Nil();

						PushFollow(Follow._ep_prefix_operator_in_ep_prefix_expression5479);
						ep_prefix_operator7 = ep_prefix_operator();
						PopFollow();

						if (state.failed) return retval;

						// The operator becomes the root and the operand its child, so "~x" yields
						// (~ x). The recursive call below allows chains such as "~~x" to give (~
						// (~ x)).
						if (state.backtracking == 0)
							root_0 = (CommonTree)adaptor.BecomeRoot(ep_prefix_operator7.Tree, root_0);
						PushFollow(Follow._ep_prefix_expression_in_ep_prefix_expression5482);
						ep_prefix_expression8 = ep_prefix_expression();
						PopFollow();

						if (state.failed) return retval;

						if (state.backtracking == 0)
							adaptor.AddChild(root_0, ep_prefix_expression8.Tree);

					}
					break;
				case 2:
					// UcGrammar.g:283:5: ep_postfix_expression
					{
						// Postfix expressions are passed through with no extra node.
						root_0 = (CommonTree)adaptor.Nil();

						PushFollow(Follow._ep_postfix_expression_in_ep_prefix_expression5487);
						ep_postfix_expression9 = ep_postfix_expression();
						PopFollow();

						if (state.failed) return retval;

						if (state.backtracking == 0)
							adaptor.AddChild(root_0, ep_postfix_expression9.Tree);

					}
					break;
				case 3:
					// UcGrammar.g:285:5: 'new' ( LPAREN RPAREN | callArgumentList )? ep_prefix_expression
					{
						root_0 = (CommonTree)adaptor.Nil();

						string_literal10=(CommonToken)Match(input,UK_NEW,Follow._UK_NEW_in_ep_prefix_expression5492); if (state.failed) return retval;
						if ( state.backtracking == 0 )
						{
						string_literal10_tree = (CommonTree)adaptor.Create(string_literal10);
						// 'new' becomes the root, with an optional argument node as its first
						// child and the operand after it.
						root_0 = (CommonTree)adaptor.BecomeRoot(string_literal10_tree, root_0);
						}

						// UcGrammar.g:285:12: ( LPAREN RPAREN | callArgumentList )?
						int alt2=2;
						try
						{
						int LA2_0 = input.LA(1);

						// After 'new', an LPAREN is ambiguous because it can also begin the
						// operand as a parenthesized postfix expression. The syntactic predicate
						// settles this by a trial parse.
						if ((LA2_0==LPAREN))
						{
						    int LA2_1 = input.LA(2);

						    // alt2 = 1 means the parentheses are taken as constructor arguments,
						    // and 2 means they belong to the operand.
						    if ((EvaluatePredicate(synpred32_UcGrammar_fragment)))
						    {
						        alt2 = 1;
						    }
						    else
						    {
						        alt2 = 2;
						    }
						}
						else if ((LA2_0 == 66 || LA2_0 == 69 || (LA2_0 >= IDENTIFIER && LA2_0 <= INC) || LA2_0 == 85 || LA2_0 == 96 || LA2_0 == 102 || LA2_0 == 106 || LA2_0 == 112 || (LA2_0 >= SQUOTE && LA2_0 <= TILDE) || (LA2_0 >= UK_BOOL && LA2_0 <= UK_BYTE) || LA2_0 == UK_CLASS || (LA2_0 >= UK_CONST && LA2_0 <= UK_DEFAULT) || LA2_0 == 135 || LA2_0 == 137 || (LA2_0 >= UK_ENUM && LA2_0 <= UK_EVENT) || (LA2_0 >= UK_FALSE && LA2_0 <= UK_FLOAT) || (LA2_0 >= UK_FUNCTION && LA2_0 <= UK_GOTO) || (LA2_0 >= UK_INT && LA2_0 <= UK_INTERFACE) || LA2_0 == UK_NAME || (LA2_0 >= UK_NEW && LA2_0 <= UK_NONE) || LA2_0 == UK_PRIVATE || (LA2_0 >= UK_STATE && LA2_0 <= UK_STRING) || (LA2_0 >= UK_SWITCH && LA2_0 <= UK_TRUE)))
						{
						    alt2 = 2;
						}
						else
						{
						    // Tokens outside both sets cannot follow 'new'.
						    if (state.backtracking > 0) {state.failed = true; return retval;}
						    NoViableAltException nvae_d2s0 =
						        new NoViableAltException("", 116, 0, input, 1);

						    throw nvae_d2s0;
						}
						}
						finally
						{
						}

						switch (alt2) 
						{
						case 1:
							// UcGrammar.g:285:13: ( LPAREN RPAREN | callArgumentList )
							{
							int alt3=2;
							try
							{
							// Inside the argument block, "(" directly followed by ")" may be an
							// empty argument list. A second predicate decides between matching it
							// directly and handing it to callArgumentList.
							if ((input.LA(1)==LPAREN))
							{
							    int LA3_1 = input.LA(2);

							    if ((LA3_1==RPAREN))
							    {
							        input.LA(3);

							        if ((EvaluatePredicate(synpred33_UcGrammar_fragment)))
							        {
							            alt3 = 1;
							        }
							        else
							        {
							            alt3 = 2;
							        }
							    }
							    else if ((LA3_1 == 62 || LA3_1 == 66 || LA3_1 == 69 || (LA3_1 >= IDENTIFIER && LA3_1 <= INC) || LA3_1 == 85 || LA3_1 == LPAREN || LA3_1 == 96 || LA3_1 == 102 || LA3_1 == 106 || LA3_1 == 112 || (LA3_1 >= SQUOTE && LA3_1 <= TILDE) || (LA3_1 >= UK_BOOL && LA3_1 <= UK_BYTE) || LA3_1 == UK_CLASS || (LA3_1 >= UK_CONST && LA3_1 <= UK_DEFAULT) || LA3_1 == 135 || LA3_1 == 137 || (LA3_1 >= UK_ENUM && LA3_1 <= UK_EVENT) || (LA3_1 >= UK_FALSE && LA3_1 <= UK_FLOAT) || (LA3_1 >= UK_FUNCTION && LA3_1 <= UK_GOTO) || (LA3_1 >= UK_INT && LA3_1 <= UK_INTERFACE) || LA3_1 == UK_NAME || (LA3_1 >= UK_NEW && LA3_1 <= UK_NONE) || LA3_1 == UK_PRIVATE || (LA3_1 >= UK_STATE && LA3_1 <= UK_STRING) || (LA3_1 >= UK_SWITCH && LA3_1 <= UK_TRUE)))
							    {
							        // A token after "(" that can start an argument expression
							        // means a non-empty list parsed by callArgumentList.
							        alt3 = 2;
							    }
							    else
							    {
							        // After "(", any token outside this set that is not ")" is a
							        // syntax error.
							        if (state.backtracking > 0) {state.failed = true; return retval;}
							        NoViableAltException nvae_d3s1 =
							            new NoViableAltException("", 115, 1, input, 2);

							        throw nvae_d3s1;
							    }
							}
							else
							{
							    // The block was entered only on LPAREN, so this branch is reached
							    // only if lookahead has changed.
							    if (state.backtracking > 0) {state.failed = true; return retval;}
							    NoViableAltException nvae_d3s0 =
							        new NoViableAltException("", 115, 0, input, 1);

							    throw nvae_d3s0;
							}
							}
							finally
							{
							}

							switch (alt3)
							{
							case 1:
								// LPAREN RPAREN
								{
								LPAREN11=(CommonToken)Match(input,LPAREN,Follow._LPAREN_in_ep_prefix_expression5521); if (state.failed) return retval;
								if ( state.backtracking == 0 )
								{
								// Empty parentheses become an AST_ARGS node created from the
								// LPAREN token, so an argument node still sits under 'new'. The
								// RPAREN adds no node.
								LPAREN11_tree = (CommonTree)adaptor.Create(AST_ARGS, LPAREN11);
								adaptor.AddChild(root_0, LPAREN11_tree);
								}
								Match(input,RPAREN,Follow._RPAREN_in_ep_prefix_expression5526); if (state.failed) return retval;
								}
								break;
							case 2:
								// callArgumentList
								{
								PushFollow(Follow._callArgumentList_in_ep_prefix_expression5534);
								callArgumentList12=callArgumentList();
								PopFollow();

								if (state.failed) return retval;
								// The argument list's tree becomes the next child of 'new', ahead
								// of the operand.
								if ( state.backtracking == 0 ) adaptor.AddChild(root_0, callArgumentList12.Tree);
								}
								break;
							}
							}
							break;
						}

						// The operand is parsed recursively, so it may carry its own prefix
						// operators or another 'new'.
						PushFollow(Follow._ep_prefix_expression_in_ep_prefix_expression5554);
						ep_prefix_expression13 = ep_prefix_expression();
						PopFollow();

						if (state.failed) return retval;
						if ( state.backtracking == 0 ) adaptor.AddChild(root_0, ep_prefix_expression13.Tree);

					}
					break;

				}
				// Shared by all three alternatives, so the boundaries cover the operator or 'new'
				// together with its operand.
				retval.Stop = (CommonToken)input.LT(-1);

				if (state.backtracking == 0)
				{
					// For the postfix alternative this collapses the nil root to the postfix tree.
					// For the other two alternatives root_0 is already a real node.
					retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
					adaptor.SetTokenBoundaries(retval.Tree, (CommonToken) retval.Start, (CommonToken) retval.Stop);
				}

			}
			catch (RecognitionException re)
			{
				ReportError(re);
				Recover(input,re);
				// The error node covers the tokens this rule consumed before recovery.
				retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken) retval.Start, input.LT(-1), re);

			}
			finally
			{
			}
			return retval;
		}
	}
}
#pragma warning restore 162
#pragma warning restore 219
#pragma warning restore 1591
