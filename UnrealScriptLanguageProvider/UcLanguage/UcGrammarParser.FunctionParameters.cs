/*
 * Turns tokens into CommonTree nodes for a comma-separated parameter list, for each single
 * parameter and its leading modifier-or-name words, for a parameter name, and for a
 * brace-delimited statement block. The list rule calls the single-parameter rule once per entry.
 * The single-parameter rule gathers its words into a list, passes that list to
 * ProcessParameterModifiers to get the type and name, and then rewrites everything into one
 * AST_PARAM node. The rules share a pattern: record the start token, choose loops and alternatives
 * from input.LA(1), call sub-rules between PushFollow and PopFollow, and build trees only when
 * state.backtracking is zero. During speculation a failure sets state.failed and returns early;
 * otherwise a RecognitionException is reported, recovered from, and turned into an error node, so
 * the caller still gets a result.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage {
public partial class UcGrammarParser : global::Antlr.VisualStudio.Package.AntlrParser
{
	// $ANTLR start "functionParameters"
	// functionParameters : functionParameter ( COMMA ! functionParameter )* ;
	[global::Antlr.Runtime.GrammarRule("functionParameters")]
	private global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> functionParameters()
	 {
		// The return scope carries Start, Stop and Tree back to the caller and is returned even
		// after a failure, so callers check state.failed rather than expecting a null result.
		global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> retval = new global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>();
		// LT(1) is the first token this rule will consume; together with Stop it later sets the
		// token range stored on the tree.
		retval.Start = (global::Antlr.Runtime.CommonToken)input.LT(1);

		global::Antlr.Runtime.Tree.CommonTree root_0 = null;

		global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> functionParameter118 = default(global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>);
		global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> functionParameter121 = default(global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>);

		try
		{
			// The nil root acts as a flat list, so each parameter is added as a sibling rather
			// than under a parent node.
			root_0 = (global::Antlr.Runtime.Tree.CommonTree)adaptor.Nil();

			// The pushed follow set tells error recovery which tokens may come after a parameter;
			// each PushFollow is paired with the PopFollow after the call.
			PushFollow(Follow._functionParameter_in_functionParameters4141);
			functionParameter118 = functionParameter();
			PopFollow();
			// While backtracking, a failed sub-rule sets state.failed instead of throwing, so this
			// rule unwinds at once and builds nothing.
			if (state.failed) return retval;
			// Trees are attached only outside speculative parsing, because speculative passes are
			// rewound and their output thrown away.
			if (state.backtracking == 0) adaptor.AddChild(root_0,functionParameter118.Tree);

			// ( COMMA ! functionParameter )*
			while (true) // loop59
			{
				// alt59 starts at 2, which means exit, and only a COMMA as the next token selects
				// another pass. For "a, b, c" the first call handles a and the loop runs twice,
				// for b and c, leaving three sibling parameter trees.
				int alt59 = 2;
				try
				{
					int LA59_0 = input.LA(1);

					if ((LA59_0 == COMMA))
					{
						alt59 = 1;
					}


				}
				finally
				{
				}

				if (alt59 != 1)
					break;

				// COMMA ! functionParameter
				{
				// The comma is matched and consumed but never added to the tree, so the result
				// holds only parameter subtrees.
				Match(input,COMMA,Follow._COMMA_in_functionParameters4144); if (state.failed) return retval;
				PushFollow(Follow._functionParameter_in_functionParameters4147);
				functionParameter121 = functionParameter();
				PopFollow();
				if (state.failed) return retval;
				if (state.backtracking == 0) adaptor.AddChild(root_0,functionParameter121.Tree);
				}
			}


			// LT(-1) is the last token actually consumed, which here is the end of the final
			// parameter.
			retval.Stop = (global::Antlr.Runtime.CommonToken)input.LT(-1);

			if ( state.backtracking == 0 )
			{
			// For a nil root, RulePostProcessing returns the single child when there is one
			// parameter and keeps the nil list when there are several.
			retval.Tree = (global::Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (global::Antlr.Runtime.IToken) retval.Start, (global::Antlr.Runtime.IToken) retval.Stop);
			}
		}
		catch (global::Antlr.Runtime.RecognitionException re)
		{
			// ReportError records the problem and Recover skips input using the follow sets. The
			// error node spans from the rule's start to the last consumed token, so the caller
			// still receives a tree.
			ReportError(re);
			Recover(input,re);
			retval.Tree = (global::Antlr.Runtime.Tree.CommonTree)adaptor.ErrorNode(input, (global::Antlr.Runtime.IToken) retval.Start, input.LT(-1), re);

		}
		finally
		{
		}
		return retval;
	}

	// $ANTLR start "functionParameter"
	// functionParameter : ( functionParameterModifierOrName )+ ( nativeTypeSpec )? ( varDimension )? ( EQ ep_expression )?
	//     -> ^( AST_PARAM[$name.Token] {name} {docComment} {type} ^( AST_MOD[\"AST_MOD\"] functionParameterModifierOrName*) ) ;
	[global::Antlr.Runtime.GrammarRule("functionParameter")]
	private global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> functionParameter()
	 {
		global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> retval = new global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>();
		retval.Start = (global::Antlr.Runtime.CommonToken)input.LT(1);

		global::Antlr.Runtime.Tree.CommonTree root_0 = null;

		global::Antlr.Runtime.CommonToken EQ124 = default(global::Antlr.Runtime.CommonToken);
		// mods holds each modifier-or-name tree in source order. It is created on the first item,
		// and on the success path it is never null because the loop requires at least one item.
		global::System.Collections.Generic.List<global::Antlr.Runtime.Tree.CommonTree> mods = null;
		global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> p7 = default(global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>);
		global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> a8 = default(global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>);
		global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> e9 = default(global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>);
		global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> functionParameterModifierOrName123 = default(global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>);

		// These rewrite streams buffer the matched pieces for the AST rewrite further down.
		global::Antlr.Runtime.Tree.RewriteRuleTokenStream stream_EQ = new global::Antlr.Runtime.Tree.RewriteRuleTokenStream(adaptor,"token EQ");
		global::Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_functionParameterModifierOrName = new global::Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor,"rule functionParameterModifierOrName");
		global::Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_nativeTypeSpec = new global::Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor,"rule nativeTypeSpec");
		global::Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_varDimension = new global::Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor,"rule varDimension");
		global::Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_ep_expression = new global::Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor,"rule ep_expression");
		// docComment3, type and name are filled after the modifier loop and become the first three
		// children of the AST_PARAM node.
		global::Antlr.Runtime.Tree.ITree docComment3 = default(global::Antlr.Runtime.Tree.ITree);global::Antlr.Runtime.Tree.CommonTree type = default(global::Antlr.Runtime.Tree.CommonTree);global::Antlr.Runtime.Tree.CommonTree name = default(global::Antlr.Runtime.Tree.CommonTree);

		try
		{
			// ( functionParameterModifierOrName )+
			int cnt60 = 0;
			// cnt60 counts the items taken. At least one is required, and the exit check below
			// enforces this.
			while (true) // loop60
			{
				int alt60 = 2;
				try
				{
					int LA60_0 = input.LA(1);

					// Each token class that could start an item is accepted only if
					// synpred24_UcGrammar_fragment succeeds in a speculative parse. A word that
					// matches the token sets can therefore still end the loop when the predicate
					// rejects it, which leaves later tokens for the optional parts.
					if ((LA60_0 == UK_COERCE))
					{
						if ((EvaluatePredicate(synpred24_UcGrammar_fragment)))
						{
							alt60 = 1;
						}


					}
					else if ((LA60_0 == UK_CLASS))
					{
						if ((EvaluatePredicate(synpred24_UcGrammar_fragment)))
						{
							alt60 = 1;
						}


					}
					else if ((LA60_0 == UK_ARRAY))
					{
						if ((EvaluatePredicate(synpred24_UcGrammar_fragment)))
						{
							alt60 = 1;
						}


					}
					else if ((LA60_0 == UK_DELEGATE))
					{
						if ((EvaluatePredicate(synpred24_UcGrammar_fragment)))
						{
							alt60 = 1;
						}


					}
					else if ((LA60_0 == IDENTIFIER || (LA60_0 >= UK_CONST && LA60_0 <= UK_DEFAULT) || LA60_0 == UK_DOT || LA60_0 == UK_EVENT || LA60_0 == UK_FILTEREDITORONLY || (LA60_0 >= UK_FUNCTION && LA60_0 <= UK_GOTO) || LA60_0 == UK_NAME || LA60_0 == UK_PRIVATE || (LA60_0 >= UK_STATE && LA60_0 <= UK_STATIC) || LA60_0 == UK_SWITCH))
					{
						if ((EvaluatePredicate(synpred24_UcGrammar_fragment)))
						{
							alt60 = 1;
						}


					}
					else if ((LA60_0 == UK_INTERFACE || LA60_0 == UK_STRING))
					{
						if ((EvaluatePredicate(synpred24_UcGrammar_fragment)))
						{
							alt60 = 1;
						}


					}
					else if (((LA60_0 >= UK_BOOL && LA60_0 <= UK_BYTE) || LA60_0 == UK_FLOAT || LA60_0 == UK_INT))
					{
						if ((EvaluatePredicate(synpred24_UcGrammar_fragment)))
						{
							alt60 = 1;
						}


					}


				}
				finally
				{
				}

				// Example: with input IDENTIFIER IDENTIFIER COMMA, and the predicate accepting
				// both identifiers, cnt60 reaches 2. The COMMA then matches no branch, alt60 stays
				// 2, and the loop breaks. If no item was taken at all, a speculative parse fails
				// quietly, and a real parse throws EarlyExitException, which the catch below turns
				// into an error node.
				if (alt60 != 1)
				{
					if (cnt60 >= 1)
						break;

					if (state.backtracking > 0)
					{
						state.failed = true;
						return retval;
					}
					global::Antlr.Runtime.EarlyExitException eee60 = new global::Antlr.Runtime.EarlyExitException( 81, input );
					throw eee60;
				}

				// functionParameterModifierOrName
				{
				PushFollow(Follow._functionParameterModifierOrName_in_functionParameter4195);
				functionParameterModifierOrName123 = functionParameterModifierOrName();
				PopFollow();
				if (state.failed) return retval;
				if (state.backtracking == 0) stream_functionParameterModifierOrName.Add(functionParameterModifierOrName123.Tree);
				if (mods == null) mods = new global::System.Collections.Generic.List<global::Antlr.Runtime.Tree.CommonTree>();
				// mods receives the same trees that go into the rewrite stream. mods is the list
				// that ProcessParameterModifiers and the AST_MOD rewrite actually read.
				mods.Add(functionParameterModifierOrName123.Tree);


				}
				cnt60++;
			}


			if ( state.backtracking == 0 )
			{
				// ProcessParameterModifiers gets the whole ordered list and returns the type and
				// name trees through out parameters. name.Text is used on the next line to look up
				// the doc comment, so name is read immediately after this call.
				ProcessParameterModifiers(mods, out type, out name);
					docComment3 = GetDocCommentForParam(name.Text);
			}
			// (p7= nativeTypeSpec )?
			int alt61 = 2;
			try
			{
				// An opening brace right after the words selects the optional nativeTypeSpec; any
				// other token skips it.
				int LA61_0 = input.LA(1);

				if ((LA61_0 == LBRACE))
				{
					alt61 = 1;
				}
			}
			finally
			{
			}

			switch (alt61)
			{
				case 1:
					// p7= nativeTypeSpec
					{
					PushFollow(Follow._nativeTypeSpec_in_functionParameter4205);
					p7 = nativeTypeSpec();
					PopFollow();
					if (state.failed) return retval;
					if (state.backtracking == 0) stream_nativeTypeSpec.Add(p7.Tree);

					}
					break;

			}

			// (a8= varDimension )?
			int alt62 = 2;
			try
			{
				// An opening bracket at this point selects the optional varDimension part.
				int LA62_0 = input.LA(1);

				if ((LA62_0 == LBRACKET))
				{
					alt62 = 1;
				}
			}
			finally
			{
			}

			switch (alt62)
			{
				case 1:
					// a8= varDimension
					{
					PushFollow(Follow._varDimension_in_functionParameter4216);
					a8 = varDimension();
					PopFollow();
					if (state.failed) return retval;
					if (state.backtracking == 0) stream_varDimension.Add(a8.Tree);

					}
					break;

			}

			// ( EQ e9= ep_expression )?
			int alt63 = 2;
			try
			{
				// An EQ at this point starts a default value. The EQ is matched and the expression
				// after it is parsed by ep_expression.
				int LA63_0 = input.LA(1);

				if ((LA63_0 == EQ))
				{
					alt63 = 1;
				}
			}
			finally
			{
			}

			switch (alt63)
			{
				case 1:
					// EQ e9= ep_expression
					{
					EQ124=(global::Antlr.Runtime.CommonToken)Match(input,EQ,Follow._EQ_in_functionParameter4222); if (state.failed) return retval; 
					if ( (state.backtracking==0) ) stream_EQ.Add(EQ124);

					PushFollow(Follow._ep_expression_in_functionParameter4224);
					e9 = ep_expression();
					PopFollow();
					if (state.failed) return retval;
					if (state.backtracking == 0) stream_ep_expression.Add(e9.Tree);

					}
					break;

			}



			{
			// AST REWRITE
			if ( state.backtracking == 0 ) {
			// The rewrite replaces whatever root_0 held with a fresh nil root, then builds the
			// parameter node from values computed earlier.
			retval.Tree = root_0;
			global::Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_retval=new global::Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? retval.Tree : null);
			// stream_mods wraps the mods list so that each collected tree can be taken once in the
			// loop below.
			global::Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_mods=new global::Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "token mods", mods);
			root_0 = (global::Antlr.Runtime.Tree.CommonTree)adaptor.Nil();

			{
			// -> ^( AST_PARAM[$name.Token] {name} {docComment} {type} ^( AST_MOD[\"AST_MOD\"] functionParameterModifierOrName*) )
			{
				{
				global::Antlr.Runtime.Tree.CommonTree root_1 = (global::Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
				// The AST_PARAM node is created from name.Token, so it takes the name's text and
				// position.
				root_1 = (global::Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot((global::Antlr.Runtime.Tree.CommonTree)adaptor.Create(AST_PARAM, name.Token), root_1);

				// The children go in a fixed order: name, doc comment, type, then the AST_MOD
				// group.
				adaptor.AddChild(root_1, name);
				adaptor.AddChild(root_1, docComment3);
				adaptor.AddChild(root_1, type);
				// ^( AST_MOD[\"AST_MOD\"] functionParameterModifierOrName*)
				{
				global::Antlr.Runtime.Tree.CommonTree root_2 = (global::Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
				// The AST_MOD node receives every item from mods in source order, regardless of
				// which items ProcessParameterModifiers used for the type and name.
				root_2 = (global::Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot((global::Antlr.Runtime.Tree.CommonTree)adaptor.Create(AST_MOD, "AST_MOD"), root_2);

				while (stream_mods.HasNext)
				{
					adaptor.AddChild(root_2, stream_mods.NextTree());

				}
				stream_mods.Reset();

				adaptor.AddChild(root_1, root_2);
				}

				adaptor.AddChild(root_0, root_1);
				}

			}

			retval.Tree = root_0;
			}
			}
			}

			// Stop is the last consumed token. It can be the end of the name words, the type spec,
			// the dimension, or the default-value expression, depending on which optional parts
			// were present.
			retval.Stop = (global::Antlr.Runtime.CommonToken)input.LT(-1);

			if ( state.backtracking == 0 )
			{
			retval.Tree = (global::Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (global::Antlr.Runtime.IToken) retval.Start, (global::Antlr.Runtime.IToken) retval.Stop);
			}
		}
		catch (global::Antlr.Runtime.RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			// A failure anywhere in the parameter, including the EarlyExitException thrown above,
			// ends up here and yields an error node spanning the tokens consumed so far.
			retval.Tree = (global::Antlr.Runtime.Tree.CommonTree)adaptor.ErrorNode(input, (global::Antlr.Runtime.IToken) retval.Start, input.LT(-1), re);

		}
		finally
		{
		}
		return retval;
	}

	// $ANTLR start "functionParameterModifierOrName"
	// functionParameterModifierOrName : ( UK_COERCE | typename );
	[global::Antlr.Runtime.GrammarRule("functionParameterModifierOrName")]
	private global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> functionParameterModifierOrName()
	 {
		global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> retval = new global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>();
		retval.Start = (global::Antlr.Runtime.CommonToken)input.LT(1);

		global::Antlr.Runtime.Tree.CommonTree root_0 = null;

		global::Antlr.Runtime.CommonToken UK_COERCE125 = default(global::Antlr.Runtime.CommonToken);
		global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> typename126 = default(global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>);

		global::Antlr.Runtime.Tree.CommonTree UK_COERCE125_tree=null;

		try
		{
			// ( UK_COERCE | typename )
			int alt64 = 2;
			try
			{
				// UK_COERCE selects the first alternative, and any token in the typename start set
				// selects the second; every other token is a dead end.
				int LA64_0 = input.LA(1);

				if ((LA64_0 == UK_COERCE))
				{
					alt64 = 1;
				}
				else if ((LA64_0 == IDENTIFIER || (LA64_0 >= UK_ARRAY && LA64_0 <= UK_BYTE) || LA64_0 == UK_CLASS || (LA64_0 >= UK_CONST && LA64_0 <= UK_DEFAULT) || LA64_0 == UK_DELEGATE || LA64_0 == UK_DOT || LA64_0 == UK_EVENT || (LA64_0 >= UK_FILTEREDITORONLY && LA64_0 <= UK_FLOAT) || (LA64_0 >= UK_FUNCTION && LA64_0 <= UK_GOTO) || (LA64_0 >= UK_INT && LA64_0 <= UK_INTERFACE) || LA64_0 == UK_NAME || LA64_0 == UK_PRIVATE || (LA64_0 >= UK_STATE && LA64_0 <= UK_STRING) || LA64_0 == UK_SWITCH))
				{
					alt64 = 2;
				}
				else
				{
					// During speculation this rule only flags failure, so the calling predicate
					// can evaluate to false. Outside speculation, NoViableAltException goes to the
					// catch below.
					if (state.backtracking > 0)
					{
						state.failed = true;
						return retval;
					}
					global::Antlr.Runtime.NoViableAltException nvae = new global::Antlr.Runtime.NoViableAltException("", 85, 0, input, 1);

					throw nvae;
				}
			}
			finally
			{
			}
			switch (alt64)
			{
				case 1:
					// UK_COERCE
					{
					root_0 = (global::Antlr.Runtime.Tree.CommonTree)adaptor.Nil();

					UK_COERCE125=(global::Antlr.Runtime.CommonToken)Match(input,UK_COERCE,Follow._UK_COERCE_in_functionParameterModifierOrName4260); if (state.failed) return retval; 
					if ( state.backtracking == 0 ) {
					// The UK_COERCE token becomes a single leaf node under the nil root.
					UK_COERCE125_tree = (global::Antlr.Runtime.Tree.CommonTree)adaptor.Create(UK_COERCE125);
					adaptor.AddChild(root_0, UK_COERCE125_tree);
					}
					}
					break;
				case 2:
					// typename
					{
					root_0 = (global::Antlr.Runtime.Tree.CommonTree)adaptor.Nil();

					PushFollow(Follow._typename_in_functionParameterModifierOrName4265);
					typename126 = typename();
					PopFollow();
					if (state.failed) return retval;
					// The typename subtree is passed on unchanged. With one child,
					// RulePostProcessing below returns that subtree itself.
					if (state.backtracking == 0) adaptor.AddChild(root_0,typename126.Tree);
					}
					break;

			}

			retval.Stop = (global::Antlr.Runtime.CommonToken)input.LT(-1);

			if ( state.backtracking == 0 )
			{
			retval.Tree = (global::Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (global::Antlr.Runtime.IToken) retval.Start, (global::Antlr.Runtime.IToken) retval.Stop);
			}
		}
		catch (global::Antlr.Runtime.RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (global::Antlr.Runtime.Tree.CommonTree)adaptor.ErrorNode(input, (global::Antlr.Runtime.IToken) retval.Start, input.LT(-1), re);

		}
		finally
		{
		}
		return retval;
	}

	// $ANTLR start "functionParameterName"
	// functionParameterName : varName ;
	[global::Antlr.Runtime.GrammarRule("functionParameterName")]
	private global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> functionParameterName()
	 {
		global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> retval = new global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>();
		retval.Start = (global::Antlr.Runtime.CommonToken)input.LT(1);

		global::Antlr.Runtime.Tree.CommonTree root_0 = null;

		global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> varName130 = default(global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>);

		try
		{
			// varName
			{
			// This rule only wraps varName. Its result is the varName tree, because the nil root
			// holds a single child.
			root_0 = (global::Antlr.Runtime.Tree.CommonTree)adaptor.Nil();

			PushFollow(Follow._varName_in_functionParameterName4276);
			varName130 = varName();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) adaptor.AddChild(root_0,varName130.Tree);

			}

			retval.Stop = (global::Antlr.Runtime.CommonToken)input.LT(-1);

			if ( state.backtracking == 0 )
			{
			retval.Tree = (global::Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (global::Antlr.Runtime.IToken) retval.Start, (global::Antlr.Runtime.IToken) retval.Stop);
			}
		}
		catch (global::Antlr.Runtime.RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			retval.Tree = (global::Antlr.Runtime.Tree.CommonTree)adaptor.ErrorNode(input, (global::Antlr.Runtime.IToken) retval.Start, input.LT(-1), re);

		}
		finally
		{
		}
		return retval;
	}

	// $ANTLR start "functionBlock"
	// functionBlock : a= LBRACE ( statement )* b= RBRACE ;
	[global::Antlr.Runtime.GrammarRule("functionBlock")]
	private global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> functionBlock()
	 {
		global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> retval = new global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>();
		retval.Start = (global::Antlr.Runtime.CommonToken)input.LT(1);

		global::Antlr.Runtime.Tree.CommonTree root_0 = null;

		global::Antlr.Runtime.CommonToken a = default(global::Antlr.Runtime.CommonToken);
		global::Antlr.Runtime.CommonToken b = default(global::Antlr.Runtime.CommonToken);
		global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken> statement131 = default(global::Antlr.Runtime.AstParserRuleReturnScope<global::Antlr.Runtime.Tree.CommonTree, global::Antlr.Runtime.CommonToken>);

		global::Antlr.Runtime.Tree.CommonTree a_tree=null;

		try
		{
			// a= LBRACE ( statement )* b= RBRACE
			{
			root_0 = (global::Antlr.Runtime.Tree.CommonTree)adaptor.Nil();

			a=(global::Antlr.Runtime.CommonToken)Match(input,LBRACE,Follow._LBRACE_in_functionBlock4287); if (state.failed) return retval;
			if ( state.backtracking == 0 ) {
			// The LBRACE token is turned into an AST_BLOCK node that becomes the root. Every
			// statement therefore becomes a child of a block node that carries the opening brace's
			// position.
			a_tree = (global::Antlr.Runtime.Tree.CommonTree)adaptor.Create(AST_BLOCK, a);
			root_0 = (global::Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot(a_tree, root_0);
			}
			// ( statement )*
			while (true) // loop65
			{
				int alt65 = 2;
				try
				{
					// The statement start set is tested directly against the next token. Any other
					// token, including RBRACE, ends the loop, so an empty block "{}" yields an
					// AST_BLOCK with no children.
					int LA65_0 = input.LA(1);

					if ((LA65_0 == 66 || LA65_0 == 69 || (LA65_0 >= IDENTIFIER && LA65_0 <= INC) || LA65_0 == INTEGER || LA65_0 == 92 || LA65_0 == 96 || LA65_0 == 102 || LA65_0 == 106 || LA65_0 == 112 || LA65_0 == 117 || (LA65_0 >= SQUOTE && LA65_0 <= TILDE) || (LA65_0 >= UK_BOOL && LA65_0 <= UK_BYTE) || LA65_0 == UK_CLASS || (LA65_0 >= UK_CONST && LA65_0 <= UK_DEFAULT) || (LA65_0 >= UK_DELEGATE && LA65_0 <= UK_DOT) || (LA65_0 >= UK_ENUM && LA65_0 <= UK_EVENT) || (LA65_0 >= UK_FALSE && LA65_0 <= UK_IF) || (LA65_0 >= UK_INT && LA65_0 <= UK_NAME) || (LA65_0 >= UK_NEW && LA65_0 <= UK_NONE) || LA65_0 == UK_PRIVATE || (LA65_0 >= UK_RETURN && LA65_0 <= UK_STRING) || (LA65_0 >= UK_SWITCH && LA65_0 <= UK_TRUE) || LA65_0 == UK_WHILE))
					{
						alt65 = 1;
					}


				}
				finally
				{
				}

				if (alt65 != 1)
					break;

				// statement
				{
				PushFollow(Follow._statement_in_functionBlock4295);
				statement131 = statement();
				PopFollow();
				if (state.failed) return retval;
				// Statements are added in source order as children of the AST_BLOCK root.
				if (state.backtracking == 0) adaptor.AddChild(root_0,statement131.Tree);

				}
			}


			// A closing brace is required after the statements. It is matched but not added to the
			// tree.
			b=(global::Antlr.Runtime.CommonToken)Match(input,RBRACE,Follow._RBRACE_in_functionBlock4300); if (state.failed) return retval;
			if ( state.backtracking == 0 ) {
			// The opening and closing brace tokens are passed as a pair to the two-token Match
			// overload and to base.Region. This happens only outside speculation, so a parse that
			// is rewound does not record them.
			Match((global::Antlr.Runtime.IToken) a, (global::Antlr.Runtime.IToken) b);
			base.Region((global::Antlr.Runtime.IToken) a, (global::Antlr.Runtime.IToken) b);
			}

			}

			retval.Stop = (global::Antlr.Runtime.CommonToken)input.LT(-1);

			if ( state.backtracking == 0 )
			{
			retval.Tree = (global::Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (global::Antlr.Runtime.IToken) retval.Start, (global::Antlr.Runtime.IToken) retval.Stop);
			}
		}
		catch (global::Antlr.Runtime.RecognitionException re)
		{
			ReportError(re);
			Recover(input,re);
			// If the block fails partway, for example when the closing brace is missing, the error
			// node covers everything from the opening brace to the last consumed token.
			retval.Tree = (global::Antlr.Runtime.Tree.CommonTree)adaptor.ErrorNode(input, (global::Antlr.Runtime.IToken) retval.Start, input.LT(-1), re);

		}
		finally
		{
		}
		return retval;
	}
}
}
