/*
 * Reads a variable modifier, a class special block, and a class replication block with its
 * conditional sections, using the ANTLR runtime's token stream, tree adaptor and follow-set stack.
 * Each rule records its first token and builds its result under a nil root. On a
 * RecognitionException it reports the error, resynchronizes and returns an error node spanning the
 * tokens it consumed. replicationBlock calls replicationSection once per section, which hands the
 * condition to ep_expression, and specialBlock hands its body to genericBlock. While
 * state.backtracking is above zero no tree is built and no brace pair or region is recorded, and a
 * failed match returns at once with state.failed set instead of throwing.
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

	// $ANTLR start "varModifier"
	// UcGrammar.g:975:1: varModifier : ( UK_CONST | ( UK_PRIVATE | IDENTIFIER ) ( LBRACE ! ( UK_PRIVATE | IDENTIFIER ) RBRACE ! )? | UK_NATIVE );
	/// <summary>
	/// One modifier before a var type. A C++ access spec in braces after private, public or
	/// protected ("private{protected}") is read but left out of the tree, so the modifier is one
	/// token node like the others.
	/// </summary>
	[GrammarRule("varModifier")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> varModifier()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		// Start is taken before anything is consumed, so both SetTokenBoundaries and an error node
		// span from the modifier's first token.
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken modifier660 = null;

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			int LA607_0 = input.LA(1);
			// The node is created from this first token, captured before the switch, so for
			// "private{protected}" only the private token becomes the tree node even though the
			// braces and the inner word are consumed.
			modifier660 = (CommonToken)input.LT(1);
			switch (LA607_0)
			{
			case UK_CONST:
				// In backtracking mode Match sets state.failed rather than throwing, so every
				// match is followed by an early return that leaves the tree unset.
				Match(input,UK_CONST,Follow._UK_CONST_in_varModifier3384); if (state.failed) return retval;
				break;
			case UK_NATIVE:
				Match(input,UK_NATIVE,Follow._UK_NATIVE_in_varModifier3471); if (state.failed) return retval;
				break;
			case UK_PRIVATE:
			case IDENTIFIER:
				// UK_PRIVATE and IDENTIFIER share one branch, and any identifier is accepted here,
				// not only public or protected; the brace part below is optional for both.
				if (LA607_0 == UK_PRIVATE)
				{
					Match(input,UK_PRIVATE,Follow._UK_PRIVATE_in_varModifier3399); if (state.failed) return retval;
				}
				else
				{
					Match(input,IDENTIFIER,Follow._IDENTIFIER_in_varModifier3411); if (state.failed) return retval;
				}

				// ( LBRACE ( UK_PRIVATE | IDENTIFIER ) RBRACE )?
				if (input.LA(1) == LBRACE)
				{
					Match(input,LBRACE,Follow._LBRACE_in_varModifier3421); if (state.failed) return retval;
					// Inside the braces anything other than private is matched as IDENTIFIER, so a
					// keyword token there fails that match.
					if (input.LA(1) == UK_PRIVATE)
					{
						Match(input,UK_PRIVATE,Follow._UK_PRIVATE_in_varModifier3428); if (state.failed) return retval;
					}
					else
					{
						Match(input,IDENTIFIER,Follow._IDENTIFIER_in_varModifier3439); if (state.failed) return retval;
					}
					Match(input,RBRACE,Follow._RBRACE_in_varModifier3449); if (state.failed) return retval;
				}
				break;
			default:
				// Only tokens outside the three cases reach here: a speculative pass just fails,
				// while a real parse throws NoViableAltException to the catch below.
				if (state.backtracking > 0) {state.failed = true; return retval;}
				NoViableAltException nvae_d607s0 =
					new NoViableAltException("", 607, 0, input, 1);

				throw nvae_d607s0;
			}

			// The node goes under the nil root, and RulePostProcessing below turns a nil root with
			// one child into that child, so the rule returns the bare modifier node.
			if (state.backtracking == 0) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(modifier660));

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
			// The error node replaces any partial tree and covers from Start to the last token
			// consumed once Recover has skipped input.
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, retval.Start, input.LT(-1), re);
		}
		finally
		{
		}
		return retval;
	}
	// $ANTLR end "varModifier"

	// $ANTLR start "specialBlock"
	// UcGrammar.g:1592:1: specialBlock :{...}? IDENTIFIER genericBlock ;
	/// <summary>
	/// A class-level special block such as cpptext { ... }. Like the struct special blocks, only
	/// an AST_SPECIAL node for the keyword stays in the tree; the block is parsed for its braces
	/// and region.
	/// </summary>
	[GrammarRule("specialBlock")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> specialBlock()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken IDENTIFIER661 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> genericBlock662 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			// The predicate inspects the identifier before it is matched; outside backtracking a
			// rejected word throws FailedPredicateException, which the catch below reports like
			// any other recognition error.
			if (!(IsClassSpecialBlock(input.LT(1))))
			{
				if (state.backtracking > 0) {state.failed = true; return retval;}
				throw new FailedPredicateException(input, "specialBlock", " IsClassSpecialBlock(input.LT(1)) ");
			}
			IDENTIFIER661=(CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_specialBlock6700); if (state.failed) return retval;
			// AST_SPECIAL is an imaginary token type, but the node is created from the keyword
			// token, so it keeps the keyword's text and position.
			if (state.backtracking == 0) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(AST_SPECIAL, IDENTIFIER661));
			PushFollow(Follow._genericBlock_in_specialBlock6707);
			// The result is checked only for failure; genericBlock662's tree is never added to
			// root_0, which is how the block body is dropped.
			genericBlock662 = genericBlock();
			PopFollow();
			if (state.failed) return retval;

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
	// $ANTLR end "specialBlock"

	// $ANTLR start "replicationBlock"
	// UcGrammar.g:1597:1: replicationBlock : UK_REPLICATION ^ LBRACE ! ( replicationSection )* RBRACE ! ;
	/// <summary>
	/// The replication block of a class. classBodyPart parses it for syntax, braces and region and
	/// keeps no tree for it.
	/// </summary>
	[GrammarRule("replicationBlock")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> replicationBlock()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken UK_REPLICATION663 = null;
		CommonToken LBRACE664 = null;
		CommonToken RBRACE665 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> replicationSection666 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			UK_REPLICATION663=(CommonToken)Match(input,UK_REPLICATION,Follow._UK_REPLICATION_in_replicationBlock6719); if (state.failed) return retval;
			// BecomeRoot makes the replication keyword the root, so each section below becomes its
			// child; an empty block yields the lone keyword node.
			if (state.backtracking == 0) root_0 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(UK_REPLICATION663), root_0);
			// The brace tokens are kept only for the brace-matching call after the loop and never
			// enter the tree.
			LBRACE664=(CommonToken)Match(input,LBRACE,Follow._LBRACE_in_replicationBlock6724); if (state.failed) return retval;

			// ( replicationSection )*
			// A section opens with "if", or with "reliable if"/"unreliable if" in older code.
			while (input.LA(1) == UK_IF || (input.LA(1) == IDENTIFIER && input.LA(2) == UK_IF))
			{
				// The loop tests two tokens of lookahead, so an identifier not followed by if ends
				// the sections, and the next token must then be the closing brace.
				PushFollow(Follow._replicationSection_in_replicationBlock6729);
				replicationSection666 = replicationSection();
				PopFollow();
				if (state.failed) return retval;
				if (state.backtracking == 0) adaptor.AddChild(root_0, replicationSection666.Tree);
			}

			RBRACE665=(CommonToken)Match(input,RBRACE,Follow._RBRACE_in_replicationBlock6734); if (state.failed) return retval;
			if (state.backtracking == 0)
			{
				// These two calls run only outside backtracking, so a speculative parse of the
				// block makes neither.
				Match(LBRACE664, RBRACE665);
				Region(LBRACE664, RBRACE665);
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
	// $ANTLR end "replicationBlock"

	// $ANTLR start "replicationSection"
	// UcGrammar.g:1600:1: replicationSection : ( IDENTIFIER )? UK_IF ^ LPAREN ! ep_expression RPAREN ! IDENTIFIER ( COMMA ! IDENTIFIER )* SEMI ! ;
	/// <summary>
	/// One condition with the variables and functions it replicates, giving
	/// ^(UK_IF condition name...). The reliable/unreliable word is checked and not kept.
	/// </summary>
	[GrammarRule("replicationSection")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> replicationSection()
	{
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken reliability667 = null;
		CommonToken UK_IF668 = null;
		CommonToken IDENTIFIER669 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> ep_expression670 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try
		{
			root_0 = (CommonTree)adaptor.Nil();

			// ( IDENTIFIER )?
			if (input.LA(1) == IDENTIFIER)
			{
				// The optional word is matched as a plain IDENTIFIER, so its spelling is checked
				// separately below.
				reliability667=(CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_replicationSection6745); if (state.failed) return retval;
				if (state.backtracking == 0)
				{
					// The comparison ignores case, so "Reliable" passes; any other word goes to
					// Expected together with the list of what was allowed.
					string text = reliability667.Text.ToLowerInvariant();
					if (text != "reliable" && text != "unreliable")
						Expected(reliability667, "'reliable', 'unreliable' or 'if'");
				}
			}

			UK_IF668=(CommonToken)Match(input,UK_IF,Follow._UK_IF_in_replicationSection6750); if (state.failed) return retval;
			// With if as the root, "unreliable if (bFlag) A, B;" gives ^(if condition A B): the
			// condition first, then one child per name in source order.
			if (state.backtracking == 0) root_0 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(UK_IF668), root_0);
			Match(input,LPAREN,Follow._LPAREN_in_replicationSection6753); if (state.failed) return retval;
			PushFollow(Follow._ep_expression_in_replicationSection6756);
			ep_expression670 = ep_expression();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) adaptor.AddChild(root_0, ep_expression670.Tree);
			Match(input,RPAREN,Follow._RPAREN_in_replicationSection6758); if (state.failed) return retval;

			// At least one name is required after the closing parenthesis; IDENTIFIER669 is reused
			// for each later name, since only the node created from it is kept.
			IDENTIFIER669=(CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_replicationSection6767); if (state.failed) return retval;
			if (state.backtracking == 0) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(IDENTIFIER669));
			// ( COMMA ! IDENTIFIER )*
			while (input.LA(1) == COMMA)
			{
				Match(input,COMMA,Follow._COMMA_in_replicationSection6770); if (state.failed) return retval;
				IDENTIFIER669=(CommonToken)Match(input,IDENTIFIER,Follow._IDENTIFIER_in_replicationSection6773); if (state.failed) return retval;
				if (state.backtracking == 0) adaptor.AddChild(root_0, (CommonTree)adaptor.Create(IDENTIFIER669));
			}
			// The semicolon ends the section; replicationBlock's loop then looks for another if or
			// reliability word.
			Match(input,SEMI,Follow._SEMI_in_replicationSection6779); if (state.failed) return retval;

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
	// $ANTLR end "replicationSection"

	private static partial class Follow
	{
		/// <summary>
		/// Follow set handed to Match for the optional reliability identifier, which the runtime
		/// uses to resynchronize when that match fails.
		/// </summary>
		public static readonly BitSet _IDENTIFIER_in_replicationSection6745 = new BitSet(new ulong[]{0UL, 0UL, 0x0000000000200000UL});
	}
}
}
