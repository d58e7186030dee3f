/*
 * Parses the parts of a class body one at a time and builds a CommonTree for each part it
 * recognises. Each rule picks its alternative from one to three lookahead tokens, from syntactic
 * predicates, from a semantic check on identifiers, or from a prediction object. classBodyPart
 * hands off to classMember, struct, enum, replication, default-properties and special-block rules.
 * classMember then splits constants, variables, and functions or states. functionOrStateDefinition
 * and fullFunctionDefinition collect leading modifiers into a list and pass it to the definition
 * rule. All rules share the input stream, the tree adaptor and the state object, whose
 * backtracking counter turns off tree building during speculation and whose failed flag marks a
 * failed guess.
 */
#pragma warning disable 168, 169, 219, 21

using System; using System.CodeDom.Compiler; using System.Collections; using System.Diagnostics; using System.Text;

using System.Collections.Generic;
using Antlr.Runtime.Tree;



using Antlr.Runtime;
using Antlr.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{

public partial class UcGrammarParser : Antlr.VisualStudio.Package.AntlrParser {

	// $ANTLR start "classBodyPart"
	[GrammarRule("classBodyPart")]
	private Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, CommonToken> classBodyPart() {
		// Start is the first lookahead token, read before anything is consumed, so the finished
		// tree can be stamped with the token range this part covers.
		var retval = new Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);
		Antlr.Runtime.Tree.CommonTree root_0 = null;

		AstParserRuleReturnScope<CommonTree, CommonToken> attribute_spec_new49 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> classMember51 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> structDefinition52 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> enumDefinition53 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> defaultPropertiesBlock55 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> specialBlock56 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try {
			// Every branch of the switch below either sets alt10 or leaves the method, so the
			// initial 8 never reaches the second switch unchanged except through the SEMI case,
			// which sets 8 explicitly.
			int alt10=8;
			try { this.DebugEnterDecision(10, decisionCanBacktrack[10]);
			switch (input.LA(1)) {
			case 87:
				{
				alt10 = 1;
				}
				break;
			// All of these start tokens go to classMember, alternative 2. IDENTIFIER is listed
			// separately below because it can also open a special block.
			case LBRACE:
			case 128:
			case UK_CONST:
			case UK_CROSS:
			case UK_DEFAULT:
			case UK_DELEGATE:
			case 137:
			case UK_EVENT:
			case 143:
			case UK_FUNCTION:
			case UK_GOTO:
			case UK_INTERFACE:
			case UK_NAME:
			case UK_NATIVE:
			case UK_OPERATOR:
			case 159:
			case UK_PREOPERATOR:
			case UK_PRIVATE:
			case UK_STATE:
			case UK_STATIC:
			case UK_STRING:
			case UK_SWITCH:
			case UK_VAR:
				{
				alt10 = 2;
				}
				break;
			case IDENTIFIER:
				{
				int LA10_5 = input.LA(2);

				// An identifier is routed by IsClassSpecialBlock on the current token. When it
				// returns true, the identifier opens specialBlock (alternative 7); when it returns
				// false, it goes to classMember (alternative 2).
				if ((!(IsClassSpecialBlock(input.LT(1)))))
				{
					alt10 = 2;
				}
				else if ((IsClassSpecialBlock(input.LT(1))))
				{
					alt10 = 7;
				}
				else {
					// While backtracking inside a syntactic predicate, a dead end only sets
					// state.failed and returns, so the speculating caller can try another path.
					// Outside speculation it throws NoViableAltException, which is caught by the
					// handler at the end of the method.
					if (state.backtracking > 0) {state.failed = true; return retval;}
					NoViableAltException nvae = new NoViableAltException("", 15, 13, input, 2);
					throw nvae;
				}
				}
				break;
			case UK_STRUCT:
				{
				alt10 = 3;
				}
				break;
			case UK_ENUM:
				{
				alt10 = 4;
				}
				break;
			case UK_REPLICATION:
				{
				alt10 = 5;
				}
				break;
			case UK_DEFAULTPROPERTIES:
				{
				alt10 = 6;
				}
				break;
			case SEMI:
				{
				alt10 = 8;
				}
				break;
			// A first token not listed in any case has no alternative here and is handled like the
			// identifier dead end above.
			default:
				if (state.backtracking > 0) {state.failed = true; return retval;}
				NoViableAltException nvae_d10s0 =
					new NoViableAltException("", 15, 0, input, 1);

				throw nvae_d10s0;
			}

			} finally {this.DebugExitDecision(10);}
			switch (alt10) {
			case 1 :
				this.DebugEnterAlt(1);
				{
				// Each alternative starts from a nil root. RulePostProcessing later turns a nil
				// root with one child into that child, so the returned Tree is the sub-rule's own
				// node and not a wrapper around it.
				root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();


				this.DebugLocation(586, 4);
				PushFollow(Follow._attribute_spec_new_in_classBodyPart1593);
				// The tree returned by attribute_spec_new is not added to root_0. This alternative
				// therefore consumes its tokens but leaves a childless nil root, which
				// RulePostProcessing turns into a null Tree.
				attribute_spec_new49 = attribute_spec_new();
				PopFollow();


				// Every sub-rule call is followed by this check because sub-rules report
				// backtracking dead ends through state.failed instead of throwing.
				if (state.failed) return retval;

				}
				break;
			case 2 :
				this.DebugEnterAlt(2);
				{
				root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();


				this.DebugLocation(587, 4);
				PushFollow(Follow._classMember_in_classBodyPart1599);
				classMember51 = classMember();
				PopFollow();


				if (state.failed) return retval;
				// Children are attached only at backtracking level 0. During speculation the
				// parser only tests whether the input matches and builds no trees.
				if (state.backtracking == 0) adaptor.AddChild(root_0, classMember51.Tree);

				}
				break;
			case 3 :
				this.DebugEnterAlt(3);
				{
				root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();


				this.DebugLocation(588, 4);
				PushFollow(Follow._structDefinition_in_classBodyPart1604);
				structDefinition52 = structDefinition(true);
				PopFollow();


				if (state.failed) return retval;
				if (state.backtracking == 0) adaptor.AddChild(root_0, structDefinition52.Tree);

				}
				break;
			case 4 :
				this.DebugEnterAlt(4);
				{
				root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();


				this.DebugLocation(589, 4);
				PushFollow(Follow._enumDefinition_in_classBodyPart1610);
				enumDefinition53 = enumDefinition(true);
				PopFollow();


				if (state.failed) return retval;
				if (state.backtracking == 0) adaptor.AddChild(root_0, enumDefinition53.Tree);

				}
				break;
			case 5 :
				this.DebugEnterAlt(5);
				{
				root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();


				this.DebugLocation(590, 4);
				PushFollow(Follow._replicationBlock_in_classBodyPart1616);
				// The replication block's result is not kept either, so, as in alternative 1, this
				// part contributes no child node.
				replicationBlock();
				PopFollow();


				if (state.failed) return retval;

				}
				break;
			case 6 :
				this.DebugEnterAlt(6);
				{
				root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();


				this.DebugLocation(591, 4);
				PushFollow(Follow._defaultPropertiesBlock_in_classBodyPart1623);
				defaultPropertiesBlock55 = defaultPropertiesBlock();
				PopFollow();


				if (state.failed) return retval;
				if (state.backtracking == 0) adaptor.AddChild(root_0, defaultPropertiesBlock55.Tree);

				}
				break;
			case 7 :
				this.DebugEnterAlt(7);
				{
				root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();


				this.DebugLocation(592, 4);
				PushFollow(Follow._specialBlock_in_classBodyPart1628);
				specialBlock56 = specialBlock();
				PopFollow();


				if (state.failed) return retval;
				if (state.backtracking == 0) adaptor.AddChild(root_0, specialBlock56.Tree);

				}
				break;
			case 8 :
				this.DebugEnterAlt(8);
				{
				root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();


				this.DebugLocation(593, 4);
				// A lone semicolon is matched and then dropped. With no child added, Tree ends up
				// null for this part.
				Match(input,SEMI,Follow._SEMI_in_classBodyPart1633); if (state.failed) return retval;

				}
				break;

			}
			// LT(-1) is the last token consumed by the chosen alternative, so Start through Stop
			// spans exactly this class body part.
			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
				retval.Tree = (Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0);
				adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
			}
		}

		catch (RecognitionException re)
		{
			// On a syntax error, the error is reported and Recover skips tokens using the follow
			// sets pushed by PushFollow. An error node covering Start through the last consumed
			// token then takes the place of the tree.
			ReportError(re);
			Recover(input,re);
retval.Tree = (Antlr.Runtime.Tree.CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), re);
		}
		finally
		{
			// Because these calls sit in finally, they run on every exit, including the early
			// returns taken when a predicate fails.
			TraceOut("classBodyPart", 8);
			LeaveRule("classBodyPart", 8);
		}
		return retval;
	}
	// $ANTLR end "classBodyPart"

	// $ANTLR start "classMember"
	[GrammarRule("classMember")]
	private Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, CommonToken> classMember() {
		EnterRule("classMember", 9);
		TraceIn("classMember", 9);
		var retval = new Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);
		Antlr.Runtime.Tree.CommonTree root_0 = null;

		AstParserRuleReturnScope<CommonTree, CommonToken> constDefinition58 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> varDefinition59 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> functionOrStateDefinition60 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);

		try {
			// DebugEnterRule is paired with DebugExitRule in the outer finally, so debug listeners
			// see balanced events even when the rule fails or returns early.
			DebugEnterRule(GrammarFileName, "classMember");
			DebugLocation(598, 1);
			try {
				// Alternative 1 is constDefinition, 2 is varDefinition and 3 is
				// functionOrStateDefinition. Choosing among them can take up to three tokens plus
				// a syntactic predicate.
				int alt12=3;
				try { this.DebugEnterDecision(12, decisionCanBacktrack[12]);
				int LA12_0 = input.LA(1);

				// A leading UK_CONST is ambiguous. For example, UK_CONST IDENTIFIER EQ gives
				// alternative 1 when synpred2 also succeeds, while UK_CONST IDENTIFIER UK_FUNCTION
				// gives alternative 3, so UK_CONST then heads a function or state definition.
				if ((LA12_0 == UK_CONST))
				{
					int LA12_1 = input.LA(2);

					if ((LA12_1 == IDENTIFIER))
					{
						int LA12_7 = input.LA(3);

						// EQ in third position is not enough on its own. synpred2 runs a grammar
						// fragment speculatively, with backtracking raised and the input rewound
						// afterwards, to confirm the whole constant form before committing to it.
						if ((LA12_7 == EQ) && (EvaluatePredicate(synpred2_UcGrammar_fragment)))
						{
							alt12 = 1;
						}
						else if ((LA12_7 == IDENTIFIER || LA12_7 == LBRACE || LA12_7 == 92 || LA12_7 == 128 || (LA12_7 >= UK_CONST && LA12_7 <= UK_DEFAULT) || LA12_7 == UK_DELEGATE || LA12_7 == 137 || LA12_7 == UK_EVENT || LA12_7 == 143 || (LA12_7 >= UK_FUNCTION && LA12_7 <= UK_GOTO) || LA12_7 == UK_INTERFACE || (LA12_7 >= UK_NAME && LA12_7 <= UK_NATIVE) || (LA12_7 >= UK_OPERATOR && LA12_7 <= UK_PRIVATE) || (LA12_7 >= UK_STATE && LA12_7 <= UK_STRING) || LA12_7 == UK_SWITCH))
						{
							alt12 = 3;
						}
						else {
							if (state.backtracking > 0) {state.failed = true; return retval;}
							NoViableAltException nvae = new NoViableAltException("", 16, 4, input, 3);
							throw nvae;
						}
					}
					else if ((LA12_1 == LBRACE || LA12_1 == 92 || LA12_1 == 128 || (LA12_1 >= UK_CONST && LA12_1 <= UK_DEFAULT) || LA12_1 == UK_DELEGATE || LA12_1 == 137 || LA12_1 == UK_EVENT || LA12_1 == 143 || (LA12_1 >= UK_FUNCTION && LA12_1 <= UK_GOTO) || LA12_1 == UK_INTERFACE || (LA12_1 >= UK_NAME && LA12_1 <= UK_NATIVE) || (LA12_1 >= UK_OPERATOR && LA12_1 <= UK_PRIVATE) || (LA12_1 >= UK_STATE && LA12_1 <= UK_STRING) || LA12_1 == UK_SWITCH))
					{
						alt12 = 3;
					}
					else {
						if (state.backtracking > 0) {state.failed = true; return retval;}
						NoViableAltException nvae = new NoViableAltException("", 16, 1, input, 2);
						throw nvae;
					}
				}
				else if ((LA12_0 == UK_VAR) && (EvaluatePredicate(synpred3_UcGrammar_fragment)))
				{
					// UK_VAR becomes a variable definition only when synpred3 confirms it. The
					// predicate rewinds the input, so the check consumes no tokens.
					alt12 = 2;
				}
				else if ((LA12_0 == IDENTIFIER || LA12_0 == LBRACE || LA12_0 == 128 || (LA12_0 >= UK_CROSS && LA12_0 <= UK_DEFAULT) || LA12_0 == UK_DELEGATE || LA12_0 == 137 || LA12_0 == UK_EVENT || LA12_0 == 143 || (LA12_0 >= UK_FUNCTION && LA12_0 <= UK_GOTO) || LA12_0 == UK_INTERFACE || (LA12_0 >= UK_NAME && LA12_0 <= UK_NATIVE) || (LA12_0 >= UK_OPERATOR && LA12_0 <= UK_PRIVATE) || (LA12_0 >= UK_STATE && LA12_0 <= UK_STRING) || LA12_0 == UK_SWITCH))
				{
					alt12 = 3;
				}
				else {
					if (state.backtracking > 0) {state.failed = true; return retval;}
					NoViableAltException nvae_d12s0 =
						new NoViableAltException("", 16, 0, input, 1);

					throw nvae_d12s0;
				}

				} finally {this.DebugExitDecision(12);}
				switch (alt12) {
				case 1 :
					this.DebugEnterAlt(1);
					{
					root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();


					this.DebugLocation(599, 57);
					PushFollow(Follow._constDefinition_in_classMember1652);
					constDefinition58 = constDefinition();
					PopFollow();


					if (state.failed) return retval;
					if (state.backtracking == 0) adaptor.AddChild(root_0, constDefinition58.Tree);

					}
					break;
				case 2 :
					this.DebugEnterAlt(2);
					{
					root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();


					this.DebugLocation(600, 4);
					PushFollow(Follow._varDefinition_in_classMember1663);
					varDefinition59 = varDefinition();
					PopFollow();


					if (state.failed) return retval;
					if (state.backtracking == 0) adaptor.AddChild(root_0, varDefinition59.Tree);

					}
					break;
				case 3 :
					this.DebugEnterAlt(3);
					{
					root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();


					this.DebugLocation(601, 4);
					PushFollow(Follow._functionOrStateDefinition_in_classMember1668);
					functionOrStateDefinition60 = functionOrStateDefinition();
					PopFollow();


					if (state.failed) return retval;
					if (state.backtracking == 0) adaptor.AddChild(root_0, functionOrStateDefinition60.Tree);

					}
					break;

				}
				// Stop and the post-processed tree are set as in classBodyPart, so each member's
				// tree carries the token range of its definition.
				retval.Stop = (CommonToken)input.LT(-1);

				if (state.backtracking == 0)
				{
					retval.Tree = (Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0);
					adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
				}
			}

			catch (RecognitionException re)
			{
				ReportError(re);
				Recover(input,re);
	retval.Tree = (Antlr.Runtime.Tree.CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), re);
			}
			finally
			{
				TraceOut("classMember", 9);
				LeaveRule("classMember", 9);
			}
			DebugLocation(601, 86);
		} finally { DebugExitRule(GrammarFileName, "classMember"); }
		return retval;
	}
	// $ANTLR end "classMember"

	// $ANTLR start "functionOrStateDefinition"
	[GrammarRule("functionOrStateDefinition")]
	private Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, CommonToken> functionOrStateDefinition() {
		EnterRule("functionOrStateDefinition", 10);
		TraceIn("functionOrStateDefinition", 10);
		var retval = new Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);
		Antlr.Runtime.Tree.CommonTree root_0 = null;

		// The list stays null until the first modifier is parsed, so a definition with no
		// modifiers passes null, not an empty list, to functionDefinition or stateDefinition.
		List<Antlr.Runtime.Tree.CommonTree> list_stateModifier=null;
		AstParserRuleReturnScope<CommonTree, CommonToken> functionDefinition61 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> stateDefinition62 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> stateModifier63 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		// These rewrite streams collect sub-rule trees for the AST rewrite below. Modifier trees
		// go into stream_stateModifier, but the rewrite emits only the function or state tree.
		RewriteRuleSubtreeStream stream_stateModifier = new RewriteRuleSubtreeStream(adaptor,"rule stateModifier");
		RewriteRuleSubtreeStream stream_functionDefinition = new RewriteRuleSubtreeStream(adaptor,"rule functionDefinition");
		RewriteRuleSubtreeStream stream_stateDefinition = new RewriteRuleSubtreeStream(adaptor,"rule stateDefinition");

		try {
			DebugEnterRule(GrammarFileName, "functionOrStateDefinition");
			DebugLocation(619, 1);
			try {
				{
				root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();


				this.DebugLocation(621, 3);
				try { this.DebugEnterSubRule(11);
				// Zero or more modifiers are consumed here. Each pass decides from one lookahead
				// token plus synpred4, and the loop stops when the predicate fails or the token
				// matches none of the listed cases.
				bool more11 = true;
				while (more11)
				{
					int alt11=2;
					try { this.DebugEnterDecision(11, decisionCanBacktrack[11]);
					switch (input.LA(1)) {
					case UK_FUNCTION:
						{
						int LA11_1 = input.LA(2);

						// UK_FUNCTION, UK_EVENT, UK_DELEGATE and UK_STATE can also start the
						// definition itself, so they count as a modifier only when synpred4
						// matches. For example, with UK_NATIVE UK_STATIC UK_FUNCTION, if synpred4
						// accepts the first two tokens and rejects the third, the loop runs twice
						// and ends with a two-element list.
						if ((EvaluatePredicate(synpred4_UcGrammar_fragment)))
						{
							alt11 = 1;
						}


						}
						break;
					case UK_EVENT:
						{
						int LA11_2 = input.LA(2);

						if ((EvaluatePredicate(synpred4_UcGrammar_fragment)))
						{
							alt11 = 1;
						}


						}
						break;
					case UK_DELEGATE:
						{
						int LA11_3 = input.LA(2);

						if ((EvaluatePredicate(synpred4_UcGrammar_fragment)))
						{
							alt11 = 1;
						}


						}
						break;
					case UK_STATE:
						{
						int LA11_4 = input.LA(2);

						if ((EvaluatePredicate(synpred4_UcGrammar_fragment)))
						{
							alt11 = 1;
						}


						}
						break;
					case UK_NATIVE:
						{
						if ((EvaluatePredicate(synpred4_UcGrammar_fragment)))
						{
							alt11 = 1;
						}


						}
						break;
					case IDENTIFIER:
					case 128:
					case UK_CONST:
					case UK_CROSS:
					case UK_DEFAULT:
					case 137:
					case 143:
					case UK_GOTO:
					case UK_INTERFACE:
					case UK_NAME:
					case UK_PRIVATE:
					case UK_STATIC:
					case UK_STRING:
					case UK_SWITCH:
						{
						if ((EvaluatePredicate(synpred4_UcGrammar_fragment)))
						{
							alt11 = 1;
						}


						}
						break;
					case LBRACE:
						{
						if ((EvaluatePredicate(synpred4_UcGrammar_fragment)))
						{
							alt11 = 1;
						}


						}
						break;

					}

					} finally {this.DebugExitDecision(11);}
					switch ( alt11 )
					{
					case 1 :
						this.DebugEnterAlt(1);
						{
						this.DebugLocation(621, 3);
						PushFollow(Follow._stateModifier_in_functionOrStateDefinition1720);
						stateModifier63 = stateModifier();
						PopFollow();


						if (state.failed) return retval;
						if (state.backtracking == 0) stream_stateModifier.Add(stateModifier63.Tree);
						// The plain list is filled outside the backtracking guard because it is
						// the argument later passed to the definition rule, not part of the
						// rewrite.
						list_stateModifier = list_stateModifier ?? new List<Antlr.Runtime.Tree.CommonTree>(); list_stateModifier.Add((stateModifier63 != null) ? ((Antlr.Runtime.Tree.CommonTree)stateModifier63.Tree) : null);

						}
						break;

					default:
						// alt11 keeps its initial 2 whenever no case and predicate sets it to 1,
						// and that ends the loop.
						more11 = false;
						break;
					}
				}

				} finally {this.DebugExitSubRule(11);}

				this.DebugLocation(622, 3);
				int alt13=2;
				try { this.DebugEnterDecision(13, decisionCanBacktrack[13]);
				int LA13_1 = input.LA(1);

				// After the modifiers, UK_FUNCTION, UK_EVENT, UK_DELEGATE or a token in the
				// UK_OPERATOR to UK_PREOPERATOR range selects a function definition. UK_STATE
				// selects a state definition, and any other token raises a no-viable-alternative
				// error.
				if ((LA13_1 == UK_FUNCTION || LA13_1 == UK_EVENT || (LA13_1 >= UK_OPERATOR && LA13_1 <= UK_PREOPERATOR) || LA13_1 == UK_DELEGATE))
				{
					alt13 = 1;
				}
				else if ((LA13_1 == UK_STATE))
				{
					alt13 = 2;
				}
				else {
					if (state.backtracking > 0) {state.failed = true; return retval;}
					NoViableAltException nvae = new NoViableAltException("", 18, 0, input, 1);
					throw nvae;
				}
				} finally {this.DebugExitDecision(13);}
				switch (alt13) {
				case 1 :
					this.DebugEnterAlt(1);
					{

					this.DebugLocation(623, 7);
					PushFollow(Follow._functionDefinition_in_functionOrStateDefinition1736);
					// The collected modifiers reach the output only through this parameter, since
					// the rewrite below emits just the function definition's tree.
					functionDefinition61 = functionDefinition(list_stateModifier);
					PopFollow();


					if (state.failed) return retval;
					if (state.backtracking == 0) stream_functionDefinition.Add(functionDefinition61.Tree);


					{
					// AST REWRITE
					// elements: functionDefinition
					// rule labels: retval
					if (state.backtracking == 0) {
					// The rewrite swaps the tree built so far for a fresh nil root holding only
					// the function definition. After RulePostProcessing, the result is that
					// subtree itself.
					retval.Tree = root_0;
					RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", (object)((object)retval != null ? retval.Tree : null));

					root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
					{
						this.DebugLocation(624, 12);
						adaptor.AddChild(root_0, stream_functionDefinition.NextTree());

					}

					retval.Tree = root_0;
					}
					}


					}
					break;
				case 2 :
					this.DebugEnterAlt(2);
					{

					this.DebugLocation(625, 7);
					PushFollow(Follow._stateDefinition_in_functionOrStateDefinition1767);
					// This path mirrors the function path, except that the modifiers go to
					// stateDefinition and the rewrite emits the state definition's tree.
					stateDefinition62 = stateDefinition(list_stateModifier);
					PopFollow();


					if (state.failed) return retval;
					if (state.backtracking == 0) stream_stateDefinition.Add(stateDefinition62.Tree);


					{
					// AST REWRITE
					// elements: stateDefinition
					// rule labels: retval
					if (state.backtracking == 0) {
					retval.Tree = root_0;
					RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", (object)((object)retval != null ? retval.Tree : null));

					root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
					{
						this.DebugLocation(626, 12);
						adaptor.AddChild(root_0, stream_stateDefinition.NextTree());

					}

					retval.Tree = root_0;
					}
					}


					}
					break;

				}

				}

				retval.Stop = (CommonToken)input.LT(-1);

				if (state.backtracking == 0)
				{
					retval.Tree = (Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0);
					adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
				}
			}

			catch (RecognitionException re)
			{
				ReportError(re);
				Recover(input,re);
	retval.Tree = (Antlr.Runtime.Tree.CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), re);
			}
			finally
			{
				TraceOut("functionOrStateDefinition", 10);
				LeaveRule("functionOrStateDefinition", 10);
			}
			DebugLocation(626, 13);
		} finally { DebugExitRule(GrammarFileName, "functionOrStateDefinition"); }
		return retval;
	}
	// $ANTLR end "functionOrStateDefinition"

	// $ANTLR start "fullFunctionDefinition"
	[GrammarRule("fullFunctionDefinition")]
	private Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, CommonToken> fullFunctionDefinition() {
		EnterRule("fullFunctionDefinition", 11);
		TraceIn("fullFunctionDefinition", 11);
		var retval = new Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);
		Antlr.Runtime.Tree.CommonTree root_0 = null;

		// Works like functionOrStateDefinition but with no state branch: modifiers are collected,
		// and then a function definition is required.
		List<Antlr.Runtime.Tree.CommonTree> list_stateModifier=null;
		AstParserRuleReturnScope<CommonTree, CommonToken> functionDefinition64 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		AstParserRuleReturnScope<CommonTree, CommonToken> stateModifier65 = default(AstParserRuleReturnScope<CommonTree, CommonToken>);
		RewriteRuleSubtreeStream stream_stateModifier = new RewriteRuleSubtreeStream(adaptor,"rule stateModifier");
		RewriteRuleSubtreeStream stream_functionDefinition = new RewriteRuleSubtreeStream(adaptor,"rule functionDefinition");

		try {
			DebugEnterRule(GrammarFileName, "fullFunctionDefinition");
			DebugLocation(632, 1);
			try {
				{
				this.DebugLocation(634, 3);
				try { this.DebugEnterSubRule(14);
				bool more14 = true;
				while (more14)
				{
					int alt14=2;
					try { this.DebugEnterDecision(14, decisionCanBacktrack[14]);
					try
					{
						// A prediction object drives the modifier loop here instead of an inline
						// switch. A result of 1 parses another modifier, and any other value ends
						// the loop.
						alt14 = dfa19.Predict(input);
					}
					catch (NoViableAltException nvae)
					{
						// A prediction failure is passed to the debugger and rethrown. The
						// RecognitionException handler below then reports it, recovers and returns
						// an error node.
						DebugRecognitionException(nvae);
						throw;
					}
					} finally {this.DebugExitDecision(14);}
					switch ( alt14 )
					{
					case 1 :
						this.DebugEnterAlt(1);
						{
						this.DebugLocation(634, 3);
						PushFollow(Follow._stateModifier_in_fullFunctionDefinition1845);
						stateModifier65 = stateModifier();
						PopFollow();


						if (state.failed) return retval;
						if (state.backtracking == 0) stream_stateModifier.Add(stateModifier65.Tree);
						list_stateModifier = list_stateModifier ?? new List<Antlr.Runtime.Tree.CommonTree>(); list_stateModifier.Add((stateModifier65 != null) ? ((Antlr.Runtime.Tree.CommonTree)stateModifier65.Tree) : null);

						}
						break;

					default:
						more14 = false;
						break;
					}
				}

				} finally {this.DebugExitSubRule(14);}

				this.DebugLocation(635, 3);
				PushFollow(Follow._functionDefinition_in_fullFunctionDefinition1861);
				// functionDefinition is called even when no modifier was seen, in which case it
				// receives null.
				functionDefinition64 = functionDefinition(list_stateModifier);
				PopFollow();


				if (state.failed) return retval;
				if (state.backtracking == 0) stream_functionDefinition.Add(functionDefinition64.Tree);

				{
				// AST REWRITE
				// elements: functionDefinition
				// rule labels: retval
				if (state.backtracking == 0) {
				// root_0 is not set to a nil node before this point, so the rewrite starts from a
				// null tree and builds the result only from stream_functionDefinition.
				retval.Tree = root_0;
				RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", (object)((object)retval != null ? retval.Tree : null));

				root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
				{
					this.DebugLocation(636, 15);
					adaptor.AddChild(root_0, stream_functionDefinition.NextTree());

				}

				retval.Tree = root_0;
				}
				}

				}

				// Stop marks the last token of the function definition, and it bounds the tree
				// that RulePostProcessing unwraps.
				retval.Stop = (CommonToken)input.LT(-1);

				if (state.backtracking == 0)
				{
					retval.Tree = (Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0);
					adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
				}
			}

			catch (RecognitionException re)
			{
				ReportError(re);
				Recover(input,re);
	retval.Tree = (Antlr.Runtime.Tree.CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), re);
			}
			finally
			{
				TraceOut("fullFunctionDefinition", 11);
				LeaveRule("fullFunctionDefinition", 11);
			}
			DebugLocation(637, 3);
		} finally { DebugExitRule(GrammarFileName, "fullFunctionDefinition"); }
		return retval;
	}
	// $ANTLR end "fullFunctionDefinition"

}

}
