#pragma warning disable 168, 219
#pragma warning disable 162

namespace  VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
#region Imports
using System.Collections.Generic;
using Antlr.Runtime;
using Hashtable = System.Collections.Hashtable;
using Antlr.Runtime.Tree;
using Antlr.VisualStudio.Package;

using Pimp.CodeDom;
using Severity=Microsoft.VisualStudio.Package.Severity;
#endregion

public partial class UcGrammarParser : AntlrParser
{
	#region Rules

	#region Rule extends
	/// <summary>
	/// Makes the UK_EXTENDS token the root and adds the typename subtree as its only child, so
	/// `extends Actor` yields a keyword node whose child is the tree built for Actor.
	/// </summary>
	[GrammarRule("extends")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> extends()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		// Start is taken before anything is consumed, so the token boundaries and any error node
		// begin at the rule's first token.
		retval.Start = (CommonToken)input.LT(1);
		CommonTree root_0 = null;

		CommonToken UK_EXTENDS542=null;
		AstParserRuleReturnScope<CommonTree,CommonToken> typename543 = default(AstParserRuleReturnScope<CommonTree,CommonToken>);

		CommonTree UK_EXTENDS542_tree=null;

		try 
		{
			// Parser\\UcGrammar.g:402:2: ( UK_EXTENDS ^ typename )
			// Parser\\UcGrammar.g:402:4: UK_EXTENDS ^ typename
			{
			// The nil node is only a placeholder; BecomeRoot below replaces it with the keyword
			// node, which then takes the typename tree as its child.
			root_0 = (CommonTree)adaptor.Nil();


			// While backtracking, a mismatch sets state.failed instead of throwing, so the flag
			// must be checked before anything uses the result.
			UK_EXTENDS542=(CommonToken)Match(input,UK_EXTENDS,Follow._UK_EXTENDS_in_extends1420); if (state.failed) return retval;
			if ( state.backtracking == 0 ) {UK_EXTENDS542_tree = (CommonTree)adaptor.Create(UK_EXTENDS542); root_0 = (CommonTree)adaptor.BecomeRoot(UK_EXTENDS542_tree, root_0);}
			// PushFollow gives the nested rule the set of tokens that may follow it here, for
			// error recovery; it must be paired with PopFollow even when typename fails.
			PushFollow(Follow._typename_in_extends1423);
			typename543 = typename();
			PopFollow();

			if (state.failed) return retval;
			if ( state.backtracking == 0 ) adaptor.AddChild(root_0, typename543.Tree);


			}

			// Stop is the last token consumed by this rule, LT(-1), which is the closing edge of
			// the tree's token span.
			retval.Stop = (CommonToken)input.LT(-1);

			if ( state.backtracking == 0 )
			{
			// RulePostProcessing collapses a nil root that has exactly one child into that child,
			// so callers receive the keyword node itself.
			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (CommonToken) retval.Start, (CommonToken) retval.Stop);
			}
		}

		catch (RecognitionException re)
		{
			ReportError(re);
			// Recover skips input tokens until one can follow this rule, which lets the caller
			// continue after a syntax error.
			Recover(input,re);
		// An error node spanning Start to the last consumed token replaces the tree, so callers
		// always get a non-empty result to attach.
		retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken) retval.Start, input.LT(-1), re);
		}

		finally
		{
			   	
		}
		return retval;
	}

	#endregion


	#region Rule within
	/// <summary>
	/// Same shape as extends: the UK_WITHIN token becomes the root and the typename subtree its
	/// child, as in `within Package` producing a keyword node with one child.
	/// </summary>
	[GrammarRule("within")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> within()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);
		CommonTree root_0 = null;

		CommonToken UK_WITHIN544=null;
		AstParserRuleReturnScope<CommonTree,CommonToken> typename545 = default(AstParserRuleReturnScope<CommonTree,CommonToken>);

		CommonTree UK_WITHIN544_tree=null;

		try 
		{
			// Parser\\UcGrammar.g:403:6: ( UK_WITHIN ^ typename )
			// Parser\\UcGrammar.g:403:8: UK_WITHIN ^ typename
			{
			root_0 = (CommonTree)adaptor.Nil();


			UK_WITHIN544=(CommonToken)Match(input,UK_WITHIN,Follow._UK_WITHIN_in_within1434); if (state.failed) return retval;
			if ( state.backtracking == 0 ) {UK_WITHIN544_tree = (CommonTree)adaptor.Create(UK_WITHIN544); root_0 = (CommonTree)adaptor.BecomeRoot(UK_WITHIN544_tree, root_0);}
			PushFollow(Follow._typename_in_within1437);
			typename545 = typename();
			PopFollow();

			if (state.failed) return retval;
			if ( state.backtracking == 0 ) adaptor.AddChild(root_0, typename545.Tree);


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

	#endregion


	#region Rule attribute_spec_new
	/// <summary>
	/// Requires one or more attribute_new lists and adds each one's tree as a sibling under a nil
	/// root, so several lists come back as a flat list and a single list collapses to its own tree.
	/// </summary>
	[GrammarRule("attribute_spec_new")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> attribute_spec_new()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);
		CommonTree root_0 = null;

		AstParserRuleReturnScope<CommonTree,CommonToken> attribute_new546 = default(AstParserRuleReturnScope<CommonTree,CommonToken>);


		try 
		{
			// Parser\\UcGrammar.g:404:2: ( ( attribute_new )+ )
			// Parser\\UcGrammar.g:404:4: ( attribute_new )+
			{
			root_0 = (CommonTree)adaptor.Nil();


			// Parser\\UcGrammar.g:404:4: ( attribute_new )+
			int cnt204=0;
			// cnt204 counts completed iterations; the one-or-more rule needs it to tell an empty
			// run from the normal end of the loop.
			while (true)
			{
				int alt204=2;
				int LA204_0 = input.LA(1);

				if ( (LA204_0 == LBRACKET) )
				{
					int LA204_2 = input.LA(2);

					// A left bracket alone does not decide; another attribute list is parsed only
					// when the synpred1 fragment also succeeds, otherwise alt204 stays 2 and the
					// loop ends.
					if ( (EvaluatePredicate(synpred1_UcGrammar_fragment)) )
					{
						alt204 = 1;
					}
				}


				switch (alt204) 
				{
				case 1:
					// Parser\\UcGrammar.g:0:0: attribute_new
					{
					PushFollow(Follow._attribute_new_in_attribute_spec_new1456);
					attribute_new546 = attribute_new();
					PopFollow();

					if (state.failed) return retval;
					if ( state.backtracking == 0 ) adaptor.AddChild(root_0, attribute_new546.Tree);

					}
					break;

				default:
					// After at least one list the loop just stops; with none, a speculative parse
					// fails quietly while a real parse throws EarlyExitException with decision
					// number 9.
					if ( cnt204 >= 1 ) goto loop204;

					if ( state.backtracking > 0 ) {state.failed = true; return retval;}
					EarlyExitException eee204 = new EarlyExitException(9, input);
					throw eee204;
				}
				cnt204++;
			}
			loop204:
				;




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

	#endregion


	#region Rule attribute_new
	/// <summary>
	/// Builds a flat sequence in which the brackets and commas stay as sibling nodes beside the
	/// expressions, so `[A, B]` yields LBRACKET, the A tree, COMMA, the B tree and RBRACKET under
	/// one nil root.
	/// </summary>
	[GrammarRule("attribute_new")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> attribute_new()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);
		CommonTree root_0 = null;

		CommonToken LBRACKET547=null;
		CommonToken COMMA549=null;
		CommonToken RBRACKET551=null;
		AstParserRuleReturnScope<CommonTree,CommonToken> ep_postfix_expression548 = default(AstParserRuleReturnScope<CommonTree,CommonToken>);
		AstParserRuleReturnScope<CommonTree,CommonToken> ep_postfix_expression550 = default(AstParserRuleReturnScope<CommonTree,CommonToken>);

		CommonTree LBRACKET547_tree=null;
		CommonTree COMMA549_tree=null;
		CommonTree RBRACKET551_tree=null;

		try 
		{
			// Parser\\UcGrammar.g:405:2: ( LBRACKET ep_postfix_expression ( COMMA ep_postfix_expression )* RBRACKET )
			// Parser\\UcGrammar.g:405:4: LBRACKET ep_postfix_expression ( COMMA ep_postfix_expression )* RBRACKET
			{
			root_0 = (CommonTree)adaptor.Nil();


			LBRACKET547=(CommonToken)Match(input,LBRACKET,Follow._LBRACKET_in_attribute_new1472); if (state.failed) return retval;
			if ( state.backtracking == 0 ) {LBRACKET547_tree = (CommonTree)adaptor.Create(LBRACKET547); adaptor.AddChild(root_0, LBRACKET547_tree);}
			PushFollow(Follow._ep_postfix_expression_in_attribute_new1476);
			ep_postfix_expression548 = ep_postfix_expression();
			PopFollow();

			if (state.failed) return retval;
			if ( state.backtracking == 0 ) adaptor.AddChild(root_0, ep_postfix_expression548.Tree);
			// Parser\\UcGrammar.g:405:35: ( COMMA ep_postfix_expression )*
			while (true)
			{
				int alt205=2;
				int LA205_0 = input.LA(1);

				// Each COMMA starts another expression; any other token ends the list and a
				// closing RBRACKET must follow.
				if ( (LA205_0 == COMMA) )
				{
					alt205 = 1;
				}


				switch (alt205) 
				{
				case 1:
					// Parser\\UcGrammar.g:405:36: COMMA ep_postfix_expression
					{
					COMMA549=(CommonToken)Match(input,COMMA,Follow._COMMA_in_attribute_new1481); if (state.failed) return retval;
					if ( state.backtracking == 0 ) {COMMA549_tree = (CommonTree)adaptor.Create(COMMA549); adaptor.AddChild(root_0, COMMA549_tree);}
					PushFollow(Follow._ep_postfix_expression_in_attribute_new1483);
					ep_postfix_expression550 = ep_postfix_expression();
					PopFollow();

					if (state.failed) return retval;
					if ( state.backtracking == 0 ) adaptor.AddChild(root_0, ep_postfix_expression550.Tree);

					}
					break;

				default:
					goto loop205;
				}
			}

			loop205:
				;




			RBRACKET551=(CommonToken)Match(input,RBRACKET,Follow._RBRACKET_in_attribute_new1489); if (state.failed) return retval;
			if ( state.backtracking == 0 ) {RBRACKET551_tree = (CommonTree)adaptor.Create(RBRACKET551); adaptor.AddChild(root_0, RBRACKET551_tree);}
			// The list parses successfully, yet an error is still reported because this attribute
			// syntax is not supported; it is raised only outside backtracking, so speculative
			// passes through the predicate report nothing.
			if ( state.backtracking == 0 ) {

				  			string message = "The UnrealScript compiler does not support the new attribute syntax yet.";
			  				// The error points at the opening bracket's line and column with
			  				// length 1, and is dropped when no ErrorHandler is attached.
			  				if (ErrorHandler != null) ErrorHandler.AddError( "Parser: " + message, LBRACKET547.Line, LBRACKET547.CharPositionInLine, 1, Microsoft.VisualStudio.Package.Severity.Error, false );
			 			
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
			ReportError(re);
			Recover(input,re);
		retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken) retval.Start, input.LT(-1), re);
		}

		finally
		{
			   	
		}
		return retval;
	}

	#endregion


	#region Rule classModifier
	/// <summary>
	/// Takes either the native keyword or an identifier as the root, then an optional
	/// parenthesised, comma-separated list of primary expressions whose trees become its children;
	/// the parentheses and commas themselves are left out of the tree, so `native(Core)` yields a
	/// native node with one child.
	/// </summary>
	[GrammarRule("classModifier")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> classModifier()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);
		CommonTree root_0 = null;

		CommonToken UK_NATIVE552=null;
		CommonToken IDENTIFIER553=null;
		CommonToken LPAREN554=null;
		CommonToken COMMA556=null;
		CommonToken RPAREN558=null;
		AstParserRuleReturnScope<CommonTree,CommonToken> ep_primary_expression555 = default(AstParserRuleReturnScope<CommonTree,CommonToken>);
		AstParserRuleReturnScope<CommonTree,CommonToken> ep_primary_expression557 = default(AstParserRuleReturnScope<CommonTree,CommonToken>);

		CommonTree UK_NATIVE552_tree=null;
		CommonTree IDENTIFIER553_tree=null;

		try 
		{
			// Parser\\UcGrammar.g:406:14: ( ( UK_NATIVE | IDENTIFIER ) ( LPAREN ep_primary_expression ( COMMA ep_primary_expression )* RPAREN )? )
			// Parser\\UcGrammar.g:406:16: ( UK_NATIVE | IDENTIFIER ) ( LPAREN ep_primary_expression ( COMMA ep_primary_expression )* RPAREN )?
			{
			root_0 = (CommonTree)adaptor.Nil();


			// Parser\\UcGrammar.g:406:16: ( UK_NATIVE | IDENTIFIER )
			int alt206=2;
			int LA206_0 = input.LA(1);

			// The choice is made on one token of lookahead; anything other than UK_NATIVE or
			// IDENTIFIER fails quietly when backtracking and otherwise throws NoViableAltException
			// for decision 11.
			if ( (LA206_0 == UK_NATIVE) )
			{
				alt206 = 1;
			}
			else if ( (LA206_0 == IDENTIFIER) )
			{
				alt206 = 2;
			}
			else 
			{
				if ( state.backtracking > 0 ) {state.failed = true; return retval;}
				NoViableAltException nvae206 = new NoViableAltException("", 11, 0, input, 1);

				throw nvae206;
			}


			switch (alt206) 
			{
			case 1:
				// Parser\\UcGrammar.g:406:18: UK_NATIVE
				{
				UK_NATIVE552=(CommonToken)Match(input,UK_NATIVE,Follow._UK_NATIVE_in_classModifier1505); if (state.failed) return retval;
				if ( state.backtracking == 0 ) {UK_NATIVE552_tree = (CommonTree)adaptor.Create(UK_NATIVE552); root_0 = (CommonTree)adaptor.BecomeRoot(UK_NATIVE552_tree, root_0);}

				}
				break;
			case 2:
				// Parser\\UcGrammar.g:406:30: IDENTIFIER
				{
				IDENTIFIER553=(CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_classModifier1510); if (state.failed) return retval;
				if ( state.backtracking == 0 ) {IDENTIFIER553_tree = (CommonTree)adaptor.Create(IDENTIFIER553); root_0 = (CommonTree)adaptor.BecomeRoot(IDENTIFIER553_tree, root_0);}

				}
				break;

			}


			// Parser\\UcGrammar.g:406:42: ( LPAREN ep_primary_expression ( COMMA ep_primary_expression )* RPAREN )?
			int alt208=2;
			int LA208_0 = input.LA(1);

			// The argument list is optional and entered only when the next token is LPAREN;
			// without it the modifier node has no children.
			if ( (LA208_0 == LPAREN) )
			{
				alt208 = 1;
			}

			switch (alt208) 
			{
			case 1:
				// Parser\\UcGrammar.g:406:44: LPAREN ep_primary_expression ( COMMA ep_primary_expression )* RPAREN
				{
				LPAREN554=(CommonToken)Match(input,LPAREN,Follow._LPAREN_in_classModifier1521); if (state.failed) return retval;
				PushFollow(Follow._ep_primary_expression_in_classModifier1524);
				ep_primary_expression555 = ep_primary_expression();
				PopFollow();

				if (state.failed) return retval;
				if ( state.backtracking == 0 ) adaptor.AddChild(root_0, ep_primary_expression555.Tree);
				// Parser\\UcGrammar.g:406:74: ( COMMA ep_primary_expression )*
				while (true)
				{
					int alt207=2;
					int LA207_0 = input.LA(1);

					if ( (LA207_0 == COMMA) )
					{
						alt207 = 1;
					}


					switch (alt207) 
					{
					case 1:
						// Parser\\UcGrammar.g:406:75: COMMA ep_primary_expression
						{
						COMMA556=(CommonToken)Match(input,COMMA,Follow._COMMA_in_classModifier1527); if (state.failed) return retval;
						PushFollow(Follow._ep_primary_expression_in_classModifier1530);
						ep_primary_expression557 = ep_primary_expression();
						PopFollow();

						if (state.failed) return retval;
						if ( state.backtracking == 0 ) adaptor.AddChild(root_0, ep_primary_expression557.Tree);

						}
						break;

					default:
						goto loop207;
					}
				}

				loop207:
					;


				RPAREN558=(CommonToken)Match(input,RPAREN,Follow._RPAREN_in_classModifier1534); if (state.failed) return retval;
				if ( state.backtracking == 0 ) {
				        			// Outside backtracking the opening and closing parenthesis
				        			// tokens are handed together to the two-token Match overload
				        			// once the list is closed.
				        			Match( LPAREN554, RPAREN558 );
				        		
				}

				}
				break;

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
			ReportError(re);
			Recover(input,re);
		retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken) retval.Start, input.LT(-1), re);
		}

		finally
		{
			   	
		}
		return retval;
	}

	#endregion


	#region Rule classBody
	/// <summary>
	/// Parses zero or more classBodyPart rules and rewrites them under a single AST_BODY node,
	/// keeping their order; an empty body still returns an AST_BODY node, which then has no
	/// children.
	/// </summary>
	[GrammarRule("classBody")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> classBody()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);
		CommonTree root_0 = null;

		List<CommonTree> list_parts=null;
		AstParserRuleReturnScope<CommonTree,CommonToken> classBodyPart559 = default(AstParserRuleReturnScope<CommonTree,CommonToken>);
		RewriteRuleSubtreeStream stream_classBodyPart = new RewriteRuleSubtreeStream(this.adaptor,"rule classBodyPart");
		try 
		{
			// Parser\\UcGrammar.g:410:3: ( ( classBodyPart )* -> ^( AST_BODY ( classBodyPart )* ) )
			// Parser\\UcGrammar.g:410:5: ( classBodyPart )*
			{
			// Parser\\UcGrammar.g:410:5: ( classBodyPart )*
			while (true)
			{
				int alt216=2;
				int LA216_0 = input.LA(1);

				// The loop continues only for tokens that can begin a body part, two of them given
				// as raw codes 117 and 128; any token outside this set ends the body without an
				// error, leaving the caller to deal with it.
				if ( (LA216_0 == IDENTIFIER || (LA216_0 >= LBRACE && LA216_0 <= LBRACKET) || LA216_0 == 117 || LA216_0 == 128 || (LA216_0 >= UK_CONST && LA216_0 <= UK_DELEGATE) || LA216_0 == UK_DOT || (LA216_0 >= UK_ENUM && LA216_0 <= UK_EVENT) || LA216_0 == UK_FILTEREDITORONLY || (LA216_0 >= UK_FUNCTION && LA216_0 <= UK_GOTO) || LA216_0 == UK_INTERFACE || (LA216_0 >= UK_NAME && LA216_0 <= UK_NATIVE) || (LA216_0 >= UK_OPERATOR && LA216_0 <= UK_REPLICATION) || (LA216_0 >= UK_STATE && LA216_0 <= UK_STRUCT) || LA216_0 == UK_SWITCH || LA216_0 == UK_VAR) )
				{
					alt216 = 1;
				}


				switch (alt216) 
				{
				case 1:
					// Parser\\UcGrammar.g:410:5: classBodyPart
					{
					PushFollow(Follow._classBodyPart_in_classBody1565);
					classBodyPart559 = classBodyPart();
					PopFollow();

					if (state.failed) return retval;
					if ( state.backtracking == 0 ) stream_classBodyPart.Add(classBodyPart559.Tree);
					// Every part tree is collected in list_parts, which is the stream the rewrite
					// below reads from.
					if ( list_parts == null ) list_parts = new List<CommonTree>();
					list_parts.Add(classBodyPart559.Tree);


					}
					break;

				default:
					goto loop216;
				}
			}

			loop216:
				;




			// AST REWRITE
			// elements:          classBodyPart, classBodyPart
			// token labels:      
			// rule labels:       retval
			// token list labels: 
			// rule list labels:  parts
			if ( state.backtracking == 0 ) {
			// The rewrite discards the tree built so far and starts from a fresh nil root, feeding
			// the collected parts through a subtree stream.
			retval.Tree = root_0;
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
			RewriteRuleSubtreeStream stream_parts = new RewriteRuleSubtreeStream(adaptor, "token parts", list_parts);
			root_0 = (CommonTree)adaptor.Nil();
			// 411:2: -> ^( AST_BODY ( classBodyPart )* )
			{
				// Parser\\UcGrammar.g:411:5: ^( AST_BODY ( classBodyPart )* )
				{
				CommonTree root_1 = (CommonTree)adaptor.Nil();
				// An AST_BODY node is created from the imaginary token type and made the root that
				// the parts hang from.
				root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_BODY, "AST_BODY"), root_1);

				// Parser\\UcGrammar.g:411:16: ( classBodyPart )*
				while ( stream_parts.HasNext )
				{
					// Parts are appended in the order parsed; with no parts the stream is empty
					// and AST_BODY stays childless.
					adaptor.AddChild(root_1, stream_parts.NextTree());

				}
				// Reset rewinds the stream so its parts could be read again if the rewrite used
				// them once more.
				stream_parts.Reset();

				adaptor.AddChild(root_0, root_1);
				}

			}

			retval.Tree = root_0;retval.Tree = root_0;}

			// Stop is set after the rewrite, so the AST_BODY node's span runs from the first body
			// token to the last one consumed.
			retval.Stop = (CommonToken)input.LT(-1);

			if ( state.backtracking == 0 )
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

	#endregion

	#endregion
}
}
#pragma warning restore 162
#pragma warning restore 168, 219
