/*
 * Parses UnrealScript variable types and modifier-or-name tokens into trees, as two rules of the
 * UcGrammarParser class. varType reads zero or more variable modifiers, each gated by lookahead
 * and the IsVarModifier predicate. It then takes one of four forms: an enum definition, a struct
 * definition, a bare function keyword, or a typename. Each form is rewritten into an AST_MOD node
 * holding every modifier, followed by that form's tree. varModifierOrName picks the native
 * keyword, nativeTypeSpec or typename from the first token alone. Both rules share the input
 * stream, the adaptor and the backtracking state: while backtracking they only set state.failed
 * and build no trees, and otherwise a RecognitionException is reported, recovered from and turned
 * into an error node.
 */
namespace  VelraVik.UnrealScriptLanguageProvider.UcLanguage 

{
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Antlr.Runtime;
using IList 		= System.Collections.IList;
using ArrayList 	= System.Collections.ArrayList;

using IDictionary	= System.Collections.IDictionary;
using Hashtable 	= System.Collections.Hashtable;


using Antlr.Runtime.Tree;
using Antlr.VisualStudio.Package;

public partial class UcGrammarParser : AntlrParser
{
		// $ANTLR start "varType"
		[GrammarRule("varType")]
		private UcGrammarParser.varType_return varType()
		{
			// The return scope carries the Start and Stop tokens, the built tree and the modifiers
			// list that callers can read after the rule returns.
			UcGrammarParser.varType_return retval = new UcGrammarParser.varType_return(this);
			retval.Start = (CommonToken)input.LT(1);
			CommonTree root_0 = null;

			CommonToken FUNC161=null;
			// Stays null until the first modifier is parsed; it is both published on
			// retval.modifiers and wrapped by the rewrite stream for the AST_MOD node.
			List<CommonTree> list_modifiers=null;
			AstParserRuleReturnScope<CommonTree, CommonToken> enumDefinition162 = null;
			AstParserRuleReturnScope<CommonTree, CommonToken> structDefinition163 = null;
			AstParserRuleReturnScope<CommonTree, CommonToken> typename164 = null;
			AstParserRuleReturnScope<CommonTree, CommonToken> varModifier160 = null;

			// These streams hold each sub-result for the rewrite; they are filled only when not
			// backtracking, since trees are built only then.
			RewriteRuleTokenStream stream_UK_FUNCTION=new RewriteRuleTokenStream(adaptor,"token UK_FUNCTION");
			RewriteRuleSubtreeStream stream_varModifier=new RewriteRuleSubtreeStream(adaptor,"rule varModifier");
			RewriteRuleSubtreeStream stream_enumDefinition=new RewriteRuleSubtreeStream(adaptor,"rule enumDefinition");
			RewriteRuleSubtreeStream stream_structDefinition=new RewriteRuleSubtreeStream(adaptor,"rule structDefinition");
			RewriteRuleSubtreeStream stream_typename=new RewriteRuleSubtreeStream(adaptor,"rule typename");
			try 
			{
				// UcGrammar.g:970:1: ( (varModifier )* ( enumDefinition | structDefinition | FUNC | typename ) )
				// UcGrammar.g:971:5: (varModifier )* ( enumDefinition | structDefinition | FUNC | typename )
				{
					// UcGrammar.g:971:5: (varModifier )*
					try { DebugEnterSubRule(7);
					// One pass per modifier; the loop ends as soon as the decision below leaves
					// alt7 at its default.
					while (true)
					{
						// 2 means no further modifier, and it stays 2 for every token not matched
						// by a case below, so the loop stops at the type.
						int alt7 = 2;
						try { DebugEnterDecision(7, decisionCanBacktrack[7]);
						// CONST, PRIVATE and IDENTIFIER can begin either a modifier or the type
						// itself, so those cases also check the second token. For "const int X",
						// LA(1) is UK_CONST and LA(2) is UK_INT, which lies in the
						// UK_INT..UK_INTERFACE range, so const is taken as a modifier if
						// IsVarModifier accepts it.
						switch (input.LA(1))
						{
						// Const is a modifier only when the next token could start another
						// modifier or a type, and the predicate agrees.
						case UK_CONST:
							{
							int LA7_4 = input.LA(2);
							
							if (((LA7_4 >= UK_ARRAY && LA7_4 <= UK_BYTE) || LA7_4 == UK_CLASS || (LA7_4 >= UK_CONST && LA7_4 <= UK_DEFAULT) || LA7_4 == 135 || LA7_4 == 137 || (LA7_4 >= UK_ENUM && LA7_4 <= UK_EVENT) || (LA7_4 >= UK_FILTEREDITORONLY && LA7_4 <= UK_FLOAT) || (LA7_4 >= UK_FUNCTION && LA7_4 <= UK_GOTO) || (LA7_4 >= UK_INT && LA7_4 <= UK_INTERFACE) || (LA7_4 >= UK_NAME && LA7_4 <= UK_NATIVE) || LA7_4 == UK_PRIVATE || (LA7_4 >= UK_STATE && LA7_4 <= UK_STRUCT) || LA7_4 == UK_SWITCH || LA7_4 == IDENTIFIER))
							{
								if (IsVarModifier(input.LT(1)))
								{
									alt7 = 1;
								}
								
							}
							
							}
							break;
						// Same test as for CONST, except that an LBRACE after private is also
						// allowed.
						case UK_PRIVATE:
							{
							int LA7_5 = input.LA(2);
							
							if (((LA7_5 >= UK_ARRAY && LA7_5 <= UK_BYTE) || LA7_5 == UK_CLASS || (LA7_5 >= UK_CONST && LA7_5 <= UK_DEFAULT) || LA7_5 == 135 || LA7_5 == 137 || (LA7_5 >= UK_ENUM && LA7_5 <= UK_EVENT) || (LA7_5 >= UK_FILTEREDITORONLY && LA7_5 <= UK_FLOAT) || (LA7_5 >= UK_FUNCTION && LA7_5 <= UK_GOTO) || (LA7_5 >= UK_INT && LA7_5 <= UK_INTERFACE) || (LA7_5 >= UK_NAME && LA7_5 <= UK_NATIVE) || LA7_5 == UK_PRIVATE || (LA7_5 >= UK_STATE && LA7_5 <= UK_STRUCT) || LA7_5 == UK_SWITCH || LA7_5 == IDENTIFIER || LA7_5 == LBRACE))
							{
								if (IsVarModifier(input.LT(1)))
								{
									alt7 = 1;
								}
								
							}
							
							}
							break;
						// Native needs no second-token check; the predicate alone decides.
						case UK_NATIVE:
							{
							if (IsVarModifier(input.LT(1)))
							{
								alt7 = 1;
							}
							
							}
							break;
						// An identifier followed by LBRACE counts as a modifier only if its text,
						// lower-cased, is public or protected. Followed by another identifier, an
						// event or a type keyword, only the predicate decides.
						case IDENTIFIER:
							{
							int LA7_8 = input.LA(2);
							
							if (LA7_8 == LBRACE)
							{
								if (IsVarModifier(input.LT(1)))
								{
									if ((input.LT(1).Text.ToLowerInvariant() == "public") || (input.LT(1).Text.ToLowerInvariant() == "protected"))
								
									{
										alt7 = 1;
									}
									
								}
								
							}
							else if ((LA7_8 == IDENTIFIER || LA7_8 == UK_EVENT))
							{
								if (IsVarModifier(input.LT(1)))
								{
									alt7 = 1;
								}
								
							}
							else if ((LA7_8 >= UK_ARRAY && LA7_8 <= UK_BYTE) || LA7_8 == UK_CLASS || (LA7_8 >= UK_CONST && LA7_8 <= UK_DEFAULT) || LA7_8 == 135 || LA7_8 == 137 || LA7_8 == UK_ENUM || (LA7_8 >= UK_FILTEREDITORONLY && LA7_8 <= UK_FLOAT) || (LA7_8 >= UK_FUNCTION && LA7_8 <= UK_GOTO) || (LA7_8 >= UK_INT && LA7_8 <= UK_INTERFACE) || (LA7_8 >= UK_NAME && LA7_8 <= UK_NATIVE) || LA7_8 == UK_PRIVATE || (LA7_8 >= UK_STATE && LA7_8 <= UK_STRUCT) || LA7_8 == UK_SWITCH)
							{
								if (IsVarModifier(input.LT(1)))
								{
									alt7 = 1;
								}
								
							}
							
							}
							break;
						}
						
						} finally { DebugExitDecision(7); }
						if (alt7 != 1)
							break;

						DebugEnterAlt(1);
						// UcGrammar.g:971:6: varModifier
						{
						DebugLocation(971, 6);
						// The predicate is rechecked before the call. While backtracking, a
						// failure marks state.failed and returns instead of throwing.
						if (!(IsVarModifier(input.LT(1))))
						{
							if (state.backtracking > 0) {state.failed = true; return retval;}
							throw new FailedPredicateException(input, "varType", "IsVarModifier(input.LT(1))");
						}
						// The follow set pushed here is used for error recovery inside varModifier
						// and must be popped right after the call.
						PushFollow(Follow._varModifier_in_varType3216);
						varModifier160 = varModifier();
						PopFollow();
						// This propagates a failure from a speculative parse of the modifier back
						// to the caller.
						if (state.failed) return retval;
						if ( state.backtracking == 0 ) stream_varModifier.Add(varModifier160.Tree);
						// The list is filled even while backtracking, but retval.modifiers is set
						// only when not backtracking.
						if (list_modifiers == null) list_modifiers = new List<CommonTree>();
						list_modifiers.Add(varModifier160.Tree);

						DebugLocation(971, 39);
						
						}
					}

					} finally { DebugExitSubRule(7); }

					if ( state.backtracking == 0 ) {retval.modifiers = list_modifiers;}

					DebugLocation(972, 5);
					// UcGrammar.g:972:5: ( enumDefinition | structDefinition | FUNC | typename )
					int alt8 = 4;
					try { DebugEnterSubRule(8);
					try { DebugEnterDecision(8, decisionCanBacktrack[8]);
					// Enum and struct must also pass a syntactic predicate, or no alternative
					// applies. For function, the predicate chooses between a bare function keyword
					// and a typename that starts with that token.
					switch (input.LA(1))
					{
					case UK_ENUM:
						{
						if ((EvaluatePredicate(synpred15_UcGrammar_fragment)))
						{
							alt8 = 1;
						}
						else 
						{
							if (state.backtracking > 0) {state.failed = true; return retval;}
							NoViableAltException nvae = new NoViableAltException("", 63, 0, input, 1);
							
							DebugRecognitionException(nvae);
							throw nvae;
						}
						}
						break;
					case UK_STRUCT:
						{
						if ((EvaluatePredicate(synpred16_UcGrammar_fragment)))
						{
							alt8 = 2;
						}
						else 
						{
							if (state.backtracking > 0) {state.failed = true; return retval;}
							NoViableAltException nvae = new NoViableAltException("", 63, 0, input, 1);
							
							DebugRecognitionException(nvae);
							throw nvae;
						}
						}
						break;
					case UK_FUNCTION:
						{
						int LA8_8 = input.LA(2);
						
						if ((EvaluatePredicate(synpred17_UcGrammar_fragment)))
						{
							alt8 = 3;
						}
						else 
						{
							alt8 = 4;
						}
						}
						break;
					// These tokens can only start a typename.
					case UK_ARRAY:
					case 125:
					case UK_BYTE:
					case UK_CLASS:
					case UK_CONST:
					case 132:
					case UK_DEFAULT:
					case 135:
					case 137:
					case UK_EVENT:
					case UK_FILTEREDITORONLY:
					case UK_FLOAT:
					case UK_GOTO:
					case UK_INT:
					case UK_INTERFACE:
					case UK_NAME:
					case UK_PRIVATE:
					case UK_STATE:
					case 165:
					case UK_STRING:
					case UK_SWITCH:
					case IDENTIFIER:
						{
						alt8 = 4;
						}
						break;
					// Any other token leaves no alternative: while backtracking this is a soft
					// failure, and otherwise a NoViableAltException goes to the catch below.
					default:
						{
							if (state.backtracking > 0) {state.failed = true; return retval;}
							NoViableAltException nvae = new NoViableAltException("", 63, 0, input, 1);
							
							DebugRecognitionException(nvae);
							throw nvae;
						}
					}
					
					} finally { DebugExitDecision(8); }
					// All four alternatives build the same shape: a nil root whose children are an
					// AST_MOD node with all modifiers, then the chosen form's tree.
					switch (alt8)
					{
					case 1:
						DebugEnterAlt(1);
						// UcGrammar.g:972:10: enumDefinition
						{
						DebugLocation(972, 10);
						PushFollow(Follow._enumDefinition_in_varType3237);
						// The sub-rule consumes the definition. If it fails while backtracking,
						// this rule returns at once without building anything.
						enumDefinition162 = enumDefinition(false);
						PopFollow();
						if (state.failed) return retval;
						if ( state.backtracking == 0 ) stream_enumDefinition.Add(enumDefinition162.Tree);
						if ( state.backtracking == 0 )
						{
							// The stream wraps list_modifiers, so the modifiers collected in the
							// loop become the AST_MOD children in their source order.
							RewriteRuleSubtreeStream stream_mods=new RewriteRuleSubtreeStream(adaptor,"token mods",(IList)list_modifiers);
							// A nil root lets the AST_MOD node and the definition sit as siblings
							// rather than one nested under the other.
							root_0 = (CommonTree)adaptor.Nil();
							// 974:9: -> ^( AST_MOD[\"AST_MOD\"] $mods* ) enumDefinition
							{
								// UcGrammar.g:975:13: ^( AST_MOD[\"AST_MOD\"] $mods* )
								{
								CommonTree root_1 = (CommonTree)adaptor.Nil();
								// BecomeRoot makes the new AST_MOD node the parent that the
								// modifier subtrees are added to.
								root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_MOD, "AST_MOD"), root_1);
								while ( stream_mods.HasNext )
								{
									adaptor.AddChild(root_1, stream_mods.NextTree());
								}
								// The stream is rewound after being read to its end.
								stream_mods.Reset();
								
								adaptor.AddChild(root_0, root_1);
								}
								// Only the first child of the enum definition's tree is attached,
								// not its root node; stream_enumDefinition is not read here.
								adaptor.AddChild(root_0, ((CommonTree)enumDefinition162.Tree).Children[0]);

							}

							retval.Tree = root_0;}
						}
						break;
					case 2:
						DebugEnterAlt(2);
						// UcGrammar.g:986:10: structDefinition
						{
						DebugLocation(986, 10);
						PushFollow(Follow._structDefinition_in_varType3265);
						structDefinition163 = structDefinition(false);
						PopFollow();
						if (state.failed) return retval;
						if ( state.backtracking == 0 ) stream_structDefinition.Add(structDefinition163.Tree);
						if ( state.backtracking == 0 )
						{
							RewriteRuleSubtreeStream stream_mods=new RewriteRuleSubtreeStream(adaptor,"token mods",(IList)list_modifiers);
							root_0 = (CommonTree)adaptor.Nil();
							// 988:9: -> ^( AST_MOD[\"AST_MOD\"] $mods* ) structDefinition
							{
								// UcGrammar.g:989:13: ^( AST_MOD[\"AST_MOD\"] $mods* )
								{
								CommonTree root_1 = (CommonTree)adaptor.Nil();
								root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_MOD, "AST_MOD"), root_1);
								while ( stream_mods.HasNext )
								{
									adaptor.AddChild(root_1, stream_mods.NextTree());
								}
								stream_mods.Reset();
								
								adaptor.AddChild(root_0, root_1);
								}
								// As with the enum, only the struct definition tree's first child
								// is attached.
								adaptor.AddChild(root_0, ((CommonTree)structDefinition163.Tree).Children[0]);

							}

							retval.Tree = root_0;}
						}
						break;
					case 3:
						DebugEnterAlt(3);
						// UcGrammar.g:1000:10: FUNC
						{
						DebugLocation(1000, 10);
						// The function keyword is consumed as a single token; a mismatch while
						// backtracking returns with state.failed set.
						FUNC161=(CommonToken)Match(input,UK_FUNCTION,Follow._UK_FUNCTION_in_varType3293); if (state.failed) return retval; 
						if ( state.backtracking == 0 ) stream_UK_FUNCTION.Add(FUNC161);

						if ( state.backtracking == 0 )
						{
							RewriteRuleSubtreeStream stream_mods=new RewriteRuleSubtreeStream(adaptor,"token mods",(IList)list_modifiers);
							root_0 = (CommonTree)adaptor.Nil();
							// 1002:9: -> ^( AST_MOD[\"AST_MOD\"] $mods* ) FUNC
							{
								// UcGrammar.g:1003:13: ^( AST_MOD[\"AST_MOD\"] $mods* )
								{
								CommonTree root_1 = (CommonTree)adaptor.Nil();
								root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_MOD, "AST_MOD"), root_1);
								while ( stream_mods.HasNext )
								{
									adaptor.AddChild(root_1, stream_mods.NextTree());
								}
								stream_mods.Reset();
								
								adaptor.AddChild(root_0, root_1);
								}
								// NextNode builds a fresh tree node from the matched function
								// token.
								adaptor.AddChild(root_0, stream_UK_FUNCTION.NextNode());

							}

							retval.Tree = root_0;}
						}
						break;
					case 4:
						DebugEnterAlt(4);
						// UcGrammar.g:1014:10: typename
						{
						DebugLocation(1014, 10);
						PushFollow(Follow._typename_in_varType3314);
						typename164 = typename();
						PopFollow();
						if (state.failed) return retval;
						if ( state.backtracking == 0 ) stream_typename.Add(typename164.Tree);
						if ( state.backtracking == 0 )
						{
							RewriteRuleSubtreeStream stream_mods=new RewriteRuleSubtreeStream(adaptor,"token mods",(IList)list_modifiers);
							root_0 = (CommonTree)adaptor.Nil();
							// 1016:9: -> ^( AST_MOD[\"AST_MOD\"] $mods* ) typename
							{
								// UcGrammar.g:1017:13: ^( AST_MOD[\"AST_MOD\"] $mods* )
								{
								CommonTree root_1 = (CommonTree)adaptor.Nil();
								root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(AST_MOD, "AST_MOD"), root_1);
								while ( stream_mods.HasNext )
								{
									adaptor.AddChild(root_1, stream_mods.NextTree());
								}
								stream_mods.Reset();
								
								adaptor.AddChild(root_0, root_1);
								}
								// The whole typename tree is attached, unlike the enum and struct
								// cases.
								adaptor.AddChild(root_0, stream_typename.NextTree());

							}

							retval.Tree = root_0;}
						}
						break;
					
					}
					} finally { DebugExitSubRule(8); }

					}

					// Stop is the last token consumed, which is also the end of the token range
					// recorded on the tree.
					retval.Stop = (CommonToken)input.LT(-1);

					if (state.backtracking == 0)
					{	retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
					adaptor.SetTokenBoundaries(retval.Tree, (CommonToken) retval.Start, (CommonToken) retval.Stop);}
			}
			catch (RecognitionException re) 
			{
				// On a recognition error, the error is reported and Recover skips input. An error
				// node spanning Start to the last consumed token is returned, so callers still
				// receive a tree.
				ReportError(re);
				Recover(input,re);
				retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken) retval.Start, input.LT(-1), re);

			}
			finally 
			{
			}
			return retval;
		}
		// $ANTLR end "varType"

		[GrammarRule("varModifierOrName")]
		private AstParserRuleReturnScope<CommonTree, CommonToken> varModifierOrName()
		{   
			// This rule uses the plain return scope, which has no modifiers field.
			AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
			retval.Start = (CommonToken)input.LT(1);
			CommonTree root_0 = null;

			CommonToken K214=null;
			AstParserRuleReturnScope<CommonTree, CommonToken> nativeTypeSpec211 = null;
			AstParserRuleReturnScope<CommonTree, CommonToken> typename212 = null;


			CommonTree K214_tree=null;

			try 
			{
				// UcGrammar.g:1504:5: ( UK_NATIVE | nativeTypeSpec | typename )
				int alt245 = 3;
				try { DebugEnterDecision(245, decisionCanBacktrack[245]);
				// The alternative is chosen from the first token alone, with no predicates and no
				// second-token lookahead.
				switch ( input.LA(1) ) 
				{
				case UK_NATIVE:
				{
					alt245 = 1;
				}
				break;
				// A left brace starts nativeTypeSpec.
				case LBRACE:
				{
					alt245 = 2;
				}
				break;
				// Unlike in varType, UK_FUNCTION here always goes to typename.
				case IDENTIFIER:
				case UK_ARRAY:
				case 125:
				case UK_BYTE:
				case UK_CLASS:
				case UK_CONST:
				case 132:
				case UK_DEFAULT:
				case 135:
				case 137:
				case UK_EVENT:
				case UK_FILTEREDITORONLY:
				case UK_FLOAT:
				case UK_FUNCTION:
				case UK_GOTO:
				case UK_INT:
				case UK_INTERFACE:
				case UK_NAME:
				case UK_PRIVATE:
				case UK_STATE:
				case 165:
				case UK_STRING:
				case UK_SWITCH:
				{
					alt245 = 3;
				}
				break;
				default:
					// An unexpected first token fails softly while backtracking; otherwise it
					// throws and the catch below builds an error node.
					if ( state.backtracking > 0 ) {state.failed = true; return retval;}
					NoViableAltException nvae = new NoViableAltException("", 64, 0, input, 1);

					DebugRecognitionException(nvae);
					throw nvae;
				}

				} finally { DebugExitDecision(245); }
				switch (alt245) 
				{
				case 1:
					DebugEnterAlt(1);
					// UcGrammar.g:1504:7: UK_NATIVE
					{
					DebugLocation(1504, 7);
					root_0 = (CommonTree)adaptor.Nil();

					DebugLocation(1504, 20);
					// The native token becomes a single leaf under the nil root.
					K214 = (CommonToken)Match(input,UK_NATIVE,Follow._UK_NATIVE_in_varModifierOrName3349); if (state.failed) return retval;
					if ( state.backtracking == 0 )
					{
						K214_tree = (CommonTree)adaptor.Create(K214);
						adaptor.AddChild(root_0, K214_tree);
					}

					}
					break;
				case 2:
					DebugEnterAlt(2);
					// UcGrammar.g:1505:4: nativeTypeSpec
					{
					DebugLocation(1505, 4);
					root_0 = (CommonTree)adaptor.Nil();

					DebugLocation(1505, 18);
					PushFollow(Follow._nativeTypeSpec_in_varModifierOrName3359);
					// nativeTypeSpec consumes its tokens, but its tree is not added to root_0, so
					// this alternative's result has no children from it.
					nativeTypeSpec211 = nativeTypeSpec();
					PopFollow();
					if (state.failed) return retval;
					}
					break;
				case 3:
					DebugEnterAlt(3);
					// UcGrammar.g:1506:7: typename
					{
					DebugLocation(1506, 7);
					root_0 = (CommonTree)adaptor.Nil();

					DebugLocation(1506, 17);
					PushFollow(Follow._typename_in_varModifierOrName3370);
					typename212 = typename();
					PopFollow();
					if (state.failed) return retval;
					// The typename tree is attached only when not backtracking, since no trees
					// exist during a speculative parse.
					if (state.backtracking == 0) adaptor.AddChild(root_0, typename212.Tree);
					}
					break;

				}
				// Stop marks the last consumed token, for the token boundaries set below.
				retval.Stop = (CommonToken)input.LT(-1);

				if ( state.backtracking == 0 )
				{
					retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
					adaptor.SetTokenBoundaries(retval.Tree, (CommonToken)retval.Start, (CommonToken)retval.Stop);
				}
			}
			catch (RecognitionException re) 
			{
				// Errors are handled as in varType: the error is reported, input is recovered, and
				// an error node spans the rule's tokens.
				ReportError(re);
				Recover(input,re);
			retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken)retval.Start, input.LT(-1), re);
			}
			finally 
			{
			}
			return retval;
		}

}
}
