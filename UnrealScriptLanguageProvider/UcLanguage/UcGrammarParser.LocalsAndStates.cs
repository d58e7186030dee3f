/*
 * Three ANTLR-generated parser rules turn UnrealScript function locals, state locals and state
 * definitions into AST subtrees and feed the editor's member and type lists. Each rule matches
 * tokens in order and keeps the child results in rewrite streams. Once the input is matched, it
 * rebuilds its output tree from those streams. Tree building and editor side effects only happen
 * when `state.backtracking` is 0, so speculative parses change nothing. The two local rules push
 * and pop their own scope object, so nested rules reach the current `locals` list through
 * `Peek()`. `stateDefinition` needs an enclosing class scope to be on `classDefinition_stack`.
 */
using System.Collections.Generic;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using Stack = System.Collections.Generic.Stack<object>;
using List = System.Collections.IList;
using ArrayList = System.Collections.Generic.List<object>;
using Antlr.VisualStudio.Package;


using System.Collections;


namespace	VelraVik.UnrealScriptLanguageProvider.UcLanguage
{

public partial class UcGrammarParser : AntlrParser
{
#line   10 "UcGrammar.g"

	// $ANTLR start "functionLocal"
#line default
#line   75 "UcGrammar.g"
	[GrammarRule("functionLocal")]
	public AstParserRuleReturnScope<CommonTree, CommonToken> functionLocal()
#line 343 "UcGrammarParser.cs"
	{
		// Pushes a fresh scope for this rule. The `finally` block pops it, and that also runs on
		// the early `return retval` paths taken when `state.failed` is set, so the stack stays
		// balanced.
		functionLocal_stack.Push(new functionLocal_scope(this));
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		// Records the first lookahead token as the rule's start. It later sets the token
		// boundaries of the tree and the start of an error node.
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken UK_LOCAL276 = null;
		CommonToken COMMA278 = null;
		CommonToken SEMI280 = null;
		List<CommonTree> names = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> varTypeAndNameAndDim277 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> varNameAndDim279 = null;

		RewriteRuleTokenStream stream_UK_LOCAL = new RewriteRuleTokenStream(adaptor, "token UK_LOCAL");
		RewriteRuleTokenStream stream_COMMA = new RewriteRuleTokenStream(adaptor, "token COMMA");
		RewriteRuleTokenStream stream_SEMI = new RewriteRuleTokenStream(adaptor, "token SEMI");
		RewriteRuleSubtreeStream stream_varTypeAndNameAndDim = new RewriteRuleSubtreeStream(adaptor, "rule varTypeAndNameAndDim");
		RewriteRuleSubtreeStream stream_varNameAndDim = new RewriteRuleSubtreeStream(adaptor, "rule varNameAndDim");

#line 80 "UcGrammar.g"
		// Gives the new scope an empty `locals` list before anything is matched, so nested rules
		// that reach this scope through `Peek()` find a list rather than null.
		functionLocal_stack.Peek().locals = new List<IToken>();
#line 363 "UcGrammarParser.cs"

		// Stays null unless the doc-comment lookup below runs. The rewrite marks it optional with
		// `?`.
		ITree docComment = null;


		try
		{
			{
#line 82 "UcGrammar.g"
			// `Match` checks the token type. On a mismatch while backtracking it sets
			// `state.failed` and the rule returns at once with no tree; otherwise it raises
			// `RecognitionException`, which the catch block handles.
			UK_LOCAL276 = (CommonToken)Match(input, UK_LOCAL, Follow._UK_LOCAL_in_functionLocal4327); if (state.failed) return retval; 
			if (state.backtracking == 0) stream_UK_LOCAL.Add(UK_LOCAL276);

			// The first declarator carries both the type and the first name. For `local int A, B,
			// C;` it covers `int A`, and only `B` and `C` go through the comma loop.
			PushFollow(Follow._varTypeAndNameAndDim_in_functionLocal4333);
			varTypeAndNameAndDim277 = varTypeAndNameAndDim();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) stream_varTypeAndNameAndDim.Add(varTypeAndNameAndDim277.Tree);
			if (state.backtracking == 0) {
#line 84 "UcGrammar.g"
			// Reads the doc-comment summary after the type and first name are parsed but before
			// any extra names, so one summary applies to the whole declaration.
			docComment = GetDocCommentSummary(); 
#line 384 "UcGrammarParser.cs"
			}
			// UcGrammar.g:85:7: ( COMMA varNameAndDim )*
			try
			{
				// One token of lookahead drives this loop. A `COMMA` starts another name, and any
				// other token, including `SEMI`, ends the loop with `alt31` left at 2.
				bool done31 = false;
				while (!done31)
				{
					int alt31 = 2;
					try
					{
						int LA31_1 = input.LA(1);

						if ((LA31_1 == COMMA))
						{
							alt31 = 1;
						}


					}
					finally
					{
					}
					switch (alt31)
					{
					case 1:
						// UcGrammar.g:85:9: COMMA varNameAndDim
						{
						COMMA278 = (CommonToken)Match(input, COMMA, Follow._COMMA_in_functionLocal4342); if (state.failed) return retval; 
						if (state.backtracking == 0) stream_COMMA.Add(COMMA278);

						PushFollow(Follow._varNameAndDim_in_functionLocal4346);
						varNameAndDim279 = varNameAndDim();
						PopFollow();
						if (state.failed) return retval;
						if (state.backtracking == 0) stream_varNameAndDim.Add(varNameAndDim279.Tree);
						// `names` is created lazily, so it stays null when the declaration has
						// only one name. The rewrite below then adds no name children.
						if (names == null) names = new List<CommonTree>();
						names.Add(varNameAndDim279.Tree);
						}
						break;

					default:
						done31 = true;
						break;
					}
				}
			}
			finally
			{
			}

			// A missing semicolon fails the whole rule. It is not treated as the end of the name
			// list.
			SEMI280 = (CommonToken)Match(input, SEMI, Follow._SEMI_in_functionLocal4350); if (state.failed) return retval; 
			if (state.backtracking == 0) stream_SEMI.Add(SEMI280);

			if (state.backtracking == 0) {
#line 97 "UcGrammar.g"
			// In the rewrite step, `retval.Tree` is first set to the still-null `root_0`. It is
			// then replaced by the rebuilt tree further down.
			retval.Tree = root_0;
#line 445 "UcGrammarParser.cs"

			// The first declarator's subtree becomes the `type` child of the output. Its name
			// stays inside that subtree rather than joining `names`.
			RewriteRuleSubtreeStream stream_type = new RewriteRuleSubtreeStream(adaptor, "rule type", varTypeAndNameAndDim277!=null ? (ITree)varTypeAndNameAndDim277.Tree : null);
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? (ITree)retval.Tree : null);
			RewriteRuleSubtreeStream stream_names = new RewriteRuleSubtreeStream(adaptor, "token names",names);
			root_0 = (CommonTree)adaptor.Nil();
			// 97:25: -> ^( UK_LOCAL $docComment? type ( $names)* )
			{
#line 98 "UcGrammar.g"
				// UcGrammar.g:98:17: ^( UK_LOCAL $docComment? type ( $names)* )
				{
					CommonTree root_1 = (CommonTree)adaptor.Nil();
#line 98 "UcGrammar.g"
					// Makes the `UK_LOCAL` token the root node, giving `^(UK_LOCAL docComment?
					// type names*)`. For `local int A, B;` the root has the type subtree for `int
					// A` followed by the subtree for `B`.
					root_1 = (CommonTree)adaptor.BecomeRoot(stream_UK_LOCAL.NextNode(), root_1);
#line 457 "UcGrammarParser.cs"

#line 98 "UcGrammar.g"
					adaptor.AddChild(root_1, docComment);
					adaptor.AddChild(root_1, stream_type.NextTree());
					// Appends every extra name subtree in source order. `Reset` afterwards rewinds
					// the stream cursor.
					while (stream_names.HasNext)
					{
						adaptor.AddChild(root_1, stream_names.NextTree());

					}
					stream_names.Reset();

					adaptor.AddChild(root_0, root_1);
				}

			}

#line 101 "UcGrammar.g"
			retval.Tree = root_0;
#line 478 "UcGrammarParser.cs"
			}

			// `LT(-1)` is the last consumed token, here the semicolon. Together with `Start` it
			// gives the token range the tree covers.
			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
			// `RulePostProcessing` collapses the nil root built above down to its single
			// `UK_LOCAL` child before the token boundaries are stored on it.
			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (CommonToken)retval.Start, (CommonToken)retval.Stop);
			}

			}
		}

		catch (RecognitionException e)
		{
			// On a syntax error, the rule reports it, lets `Recover` skip input, and returns an
			// error node spanning from the start token to the last consumed token, so callers
			// still get a tree.
			ReportError(e);
			Recover(input,e);
		retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken)retval.Start, input.LT(-1), e);
		}

		finally
		{
			functionLocal_stack.Pop();
		}
		return retval;
	}
#line 10 "UcGrammar.g"

	// $ANTLR start "stateLocal"
#line default
#line   104 "UcGrammar.g"
	[GrammarRule("stateLocal")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> stateLocal()
#line 509 "UcGrammarParser.cs"
	{
		// Same token shape as `functionLocal`, but with its own scope stack. After the semicolon
		// it also registers each local as a member.
		stateLocal_stack.Push(new stateLocal_scope(this));
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken UK_LOCAL281 = null;
		CommonToken COMMA283 = null;
		CommonToken SEMI285 = null;
		List<CommonTree> names = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> varTypeAndNameAndDim282 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> varNameAndDim284 = null;

		RewriteRuleTokenStream stream_UK_LOCAL = new RewriteRuleTokenStream(adaptor, "token UK_LOCAL");
		RewriteRuleTokenStream stream_COMMA = new RewriteRuleTokenStream(adaptor, "token COMMA");
		RewriteRuleTokenStream stream_SEMI = new RewriteRuleTokenStream(adaptor, "token SEMI");
		RewriteRuleSubtreeStream stream_varTypeAndNameAndDim = new RewriteRuleSubtreeStream(adaptor, "rule varTypeAndNameAndDim");
		RewriteRuleSubtreeStream stream_varNameAndDim = new RewriteRuleSubtreeStream(adaptor, "rule varNameAndDim");

#line 109 "UcGrammar.g"
		// Nested rules can add tokens to this list through `stateLocal_stack.Peek()` before the
		// member loop below reads it.
		stateLocal_stack.Peek().locals = new List<IToken>();
#line 529 "UcGrammarParser.cs"

		ITree docComment = null;


		try
		{
			{
#line 111 "UcGrammar.g"
			UK_LOCAL281 = (CommonToken)Match(input, UK_LOCAL, Follow._UK_LOCAL_in_stateLocal4386); if (state.failed) return retval; 
			if (state.backtracking == 0) stream_UK_LOCAL.Add(UK_LOCAL281);

			PushFollow(Follow._varTypeAndNameAndDim_in_stateLocal4392);
			varTypeAndNameAndDim282 = varTypeAndNameAndDim();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) stream_varTypeAndNameAndDim.Add(varTypeAndNameAndDim282.Tree);
			// As in `functionLocal`, the doc-comment summary is taken right after the first
			// declarator and shared by every name in the statement.
			if (state.backtracking == 0) {
#line 113 "UcGrammar.g"
			docComment = GetDocCommentSummary(); 
#line 550 "UcGrammarParser.cs"
			}
			// UcGrammar.g:114:7: ( COMMA varNameAndDim )*
			try
			{
				bool done32 = false;
				while (!done32)
				{
					int alt32 = 2;
					try
					{
						int LA32_1 = input.LA(1);

						// A `COMMA` continues the list of names, and any other token leaves the
						// loop so the semicolon match below can run.
						if ((LA32_1 == COMMA))
						{
							alt32 = 1;
						}


					}
					finally
					{
					}
					switch (alt32)
					{
					case 1:
						// UcGrammar.g:114:9: COMMA varNameAndDim
						{
						COMMA283 = (CommonToken)Match(input, COMMA, Follow._COMMA_in_stateLocal4401); if (state.failed) return retval; 
						if (state.backtracking == 0) stream_COMMA.Add(COMMA283);

						PushFollow(Follow._varNameAndDim_in_stateLocal4405);
						varNameAndDim284 = varNameAndDim();
						PopFollow();
						if (state.failed) return retval;
						if (state.backtracking == 0) stream_varNameAndDim.Add(varNameAndDim284.Tree);
						// Collects only the comma-separated names. The first name stays inside the
						// type-and-name subtree.
						if (names == null) names = new List<CommonTree>();
						names.Add(varNameAndDim284.Tree);
						}
						break;

					default:
						done32 = true;
						break;
					}
				}
			}
			finally
			{
			}

			SEMI285 = (CommonToken)Match(input, SEMI, Follow._SEMI_in_stateLocal4409); if (state.failed) return retval; 
			if (state.backtracking == 0) stream_SEMI.Add(SEMI285);

			if (state.backtracking == 0) {
#line 116 "UcGrammar.g"
			// Adds the name tokens of the extra declarators to the scope's `locals`. `name.Token`
			// is the root token of each `varNameAndDim` subtree.
			if (names != null)
			{
			foreach (var name in names)
			{
				stateLocal_stack.Peek().locals.Add(name.Token);
			}
			}

			// Registers everything the `locals` list holds at this point, each as a field-icon
			// member. The token serves as both arguments after the name, and every local gets the
			// modifiers parsed with the first declarator.
			foreach (var local in stateLocal_stack.Peek().locals)
			{
				// The cast to `varTypeAndNameAndDim_return` exposes the `modifiers` that rule
				// collected. Null is passed when the declarator result is missing.
				AddMember(local.Text, local, local, IconImageIndex.Field, varTypeAndNameAndDim282 != null ? ((varTypeAndNameAndDim_return)varTypeAndNameAndDim282).modifiers : null);
			}
#line 610 "UcGrammarParser.cs"
			}
			if (state.backtracking == 0) {
#line 126 "UcGrammar.g"
			retval.Tree = root_0;
#line 614 "UcGrammarParser.cs"

			RewriteRuleSubtreeStream stream_type = new RewriteRuleSubtreeStream(adaptor, "rule type", varTypeAndNameAndDim282!=null ? (ITree)varTypeAndNameAndDim282.Tree : null);
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? (ITree)retval.Tree : null);
			RewriteRuleSubtreeStream stream_names = new RewriteRuleSubtreeStream(adaptor, "token names",names);
			root_0 = (CommonTree)adaptor.Nil();
			// 126:25: -> ^( UK_LOCAL $docComment? type ( $names)* )
			{
#line 127 "UcGrammar.g"
				// UcGrammar.g:127:17: ^( UK_LOCAL $docComment? type ( $names)* )
				{
					CommonTree root_1 = (CommonTree)adaptor.Nil();
#line 127 "UcGrammar.g"
					// Builds the same `^(UK_LOCAL docComment? type names*)` shape as
					// `functionLocal`. The member registration above does not change the tree.
					root_1 = (CommonTree)adaptor.BecomeRoot(stream_UK_LOCAL.NextNode(), root_1);
#line 626 "UcGrammarParser.cs"

#line 127 "UcGrammar.g"
					adaptor.AddChild(root_1, docComment);
					adaptor.AddChild(root_1, stream_type.NextTree());
					while (stream_names.HasNext)
					{
						adaptor.AddChild(root_1, stream_names.NextTree());

					}
					stream_names.Reset();

					adaptor.AddChild(root_0, root_1);
				}

			}

#line 130 "UcGrammar.g"
			retval.Tree = root_0;
#line 647 "UcGrammarParser.cs"
			}

			// Marks the semicolon as the last token of the rule's range.
			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (CommonToken)retval.Start, (CommonToken)retval.Stop);
			}

			}
		}

		catch (RecognitionException e)
		{
			ReportError(e);
			Recover(input,e);
		retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken)retval.Start, input.LT(-1), e);
		}

		finally
		{
			// Pops the scope pushed on entry. This runs after a normal finish, an early failed
			// return or error recovery.
			stateLocal_stack.Pop();
		}
		return retval;
	}
#line 10 "UcGrammar.g"

	// $ANTLR start "stateDefinition"
#line default
#line   134 "UcGrammar.g"
	[GrammarRule("stateDefinition")]
	private AstParserRuleReturnScope<CommonTree, CommonToken> stateDefinition( IList<CommonTree> leadingModifiers)
#line 677 "UcGrammarParser.cs"
	{
		// Takes the modifiers seen before the `state` keyword as `leadingModifiers`. Unlike the
		// local rules, it pushes no scope of its own.
		AstParserRuleReturnScope<CommonTree, CommonToken> retval = new AstParserRuleReturnScope<CommonTree, CommonToken>();
		retval.Start = (CommonToken)input.LT(1);

		CommonTree root_0 = null;

		CommonToken UK_STATE286 = null;
		CommonToken LPAREN287 = null;
		CommonToken RPAREN288 = null;
		CommonToken sname = null;
		List<CommonTree> modifiers = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> extends289 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> stateBlock290 = null;
		AstParserRuleReturnScope<CommonTree, CommonToken> stateModifier291 = null;

		RewriteRuleTokenStream stream_UK_STATE = new RewriteRuleTokenStream(adaptor, "token UK_STATE");
		RewriteRuleTokenStream stream_LPAREN = new RewriteRuleTokenStream(adaptor, "token LPAREN");
		RewriteRuleTokenStream stream_RPAREN = new RewriteRuleTokenStream(adaptor, "token RPAREN");
		RewriteRuleTokenStream stream_IDENTIFIER = new RewriteRuleTokenStream(adaptor, "token IDENTIFIER");
		RewriteRuleSubtreeStream stream_stateModifier = new RewriteRuleSubtreeStream(adaptor, "rule stateModifier");
		RewriteRuleSubtreeStream stream_extends = new RewriteRuleSubtreeStream(adaptor, "rule extends");
		RewriteRuleSubtreeStream stream_stateBlock = new RewriteRuleSubtreeStream(adaptor, "rule stateBlock");

		ITree docComment = null;


		try
		{
			{
#line 141 "UcGrammar.g"
			// The `state` token is kept both as the root of the rewritten tree and as the start
			// position passed to `AddType`.
			UK_STATE286 = (CommonToken)Match(input, UK_STATE, Follow._UK_STATE_in_stateDefinition4446); if (state.failed) return retval; 
			if (state.backtracking == 0) stream_UK_STATE.Add(UK_STATE286);

			// UcGrammar.g:141:7: ( LPAREN RPAREN )?
			int alt33 = 2;
			try
			{
				int LA33_1 = input.LA(1);

				// An optional empty `()` follows the keyword only when the next token is `LPAREN`.
				// Nothing is allowed between the two parentheses.
				if ((LA33_1 == LPAREN))
				{
					alt33 = 1;
				}
			}
			finally
			{
			}
			switch (alt33)
			{
			case 1:
				// UcGrammar.g:141:9: LPAREN RPAREN
				{
				LPAREN287 = (CommonToken)Match(input, LPAREN, Follow._LPAREN_in_stateDefinition4459); if (state.failed) return retval; 
				if (state.backtracking == 0) stream_LPAREN.Add(LPAREN287);

				RPAREN288 = (CommonToken)Match(input, RPAREN, Follow._RPAREN_in_stateDefinition4461); if (state.failed) return retval; 
				if (state.backtracking == 0) stream_RPAREN.Add(RPAREN288);

				if (state.backtracking == 0) {
#line 141 "UcGrammar.g"
				// Passes the matched parenthesis pair to the two-token `Match` overload. This
				// happens only outside backtracking.
				Match(LPAREN287, RPAREN288);
#line 742 "UcGrammarParser.cs"
				}
				}
				break;

			}

			// UcGrammar.g:142:7: ( stateModifier ) *
			try
			{
				bool done34 = false;
				while (!done34)
				{
					int alt34 = 2;
					try
					{
						// A prediction DFA decides whether another state modifier follows, rather
						// than a single-token check on `LA(1)`.
						alt34 = dfa34.Predict(input);
					}
					finally
					{
					}
					switch (alt34)
					{
					case 1:
						// UcGrammar.g:0:0: stateModifier
						{
						PushFollow(Follow._stateModifier_in_stateDefinition4505);
						stateModifier291 = stateModifier();
						PopFollow();
						if (state.failed) return retval;
						if (state.backtracking == 0) stream_stateModifier.Add(stateModifier291.Tree);
						// Modifier trees are gathered into `modifiers` only when not backtracking.
						// They are not put into the output tree; they go only to
						// `ProcessStateModifiers`.
						if (state.backtracking == 0)
						{
							if (modifiers == null) modifiers = new List<CommonTree>();
							modifiers.Add(stateModifier291.Tree);
						}
						}
						break;

					default:
						done34 = true;
						break;
					}
				}
			}
			finally
			{
			}

			// The state's name is the identifier after any modifiers. It is kept as `sname` for
			// the type name and the tree.
			sname = (CommonToken)Match(input, IDENTIFIER, Follow._IDENTIFIER_in_stateDefinition4514); if (state.failed) return retval; 
			if (state.backtracking == 0) stream_IDENTIFIER.Add(sname);

			if (state.backtracking == 0) {
#line 151 "UcGrammar.g"

			        // `modifiers` is passed by `ref`, so `ProcessStateModifiers` may replace the
			        // list. It runs only after the name is matched, combining any leading
			        // modifiers with the ones after the keyword.
			        ProcessStateModifiers(leadingModifiers, ref modifiers);
			        // Reads the doc-comment summary after the state name and before the optional
			        // `extends` and the block.
			        docComment = GetDocCommentSummary();
			        
#line 792 "UcGrammarParser.cs"
			}
			// UcGrammar.g:155:7: ( extends )?
			int alt35 = 2;
			try
			{
				int LA35_1 = input.LA(1);

				// An `extends` clause is parsed only when the next token is `UK_EXTENDS`.
				// Otherwise the rule goes straight to the state block.
				if ((LA35_1 == UK_EXTENDS))
				{
					alt35 = 1;
				}
			}
			finally
			{
			}
			switch (alt35)
			{
			case 1:
				// UcGrammar.g:0:0: extends
				{
				PushFollow(Follow._extends_in_stateDefinition4522);
				extends289 = extends();
				PopFollow();
				if (state.failed) return retval;
				if (state.backtracking == 0) stream_extends.Add(extends289.Tree);
				}
				break;

			}

			// The block's result is used twice: its tree becomes the last child, and its `Stop`
			// token ends the range passed to `AddType`.
			PushFollow(Follow._stateBlock_in_stateDefinition4527);
			stateBlock290 = stateBlock();
			PopFollow();
			if (state.failed) return retval;
			if (state.backtracking == 0) stream_stateBlock.Add(stateBlock290.Tree);
			if (state.backtracking == 0) {
#line 158 "UcGrammar.g"

			        // Registers the state as a type named after the class in the enclosing
			        // `classDefinition` scope. For class `Pawn` and state `Dying` the name is
			        // `Pawn.Dying`, spanning from the `state` keyword to the block's last token,
			        // with the variable icon. This needs a class scope already on
			        // `classDefinition_stack`.
			        AddType(classDefinition_stack.Peek().name + '.' + (sname != null ? sname.Text : null), UK_STATE286, stateBlock290 != null ? stateBlock290.Stop : null, IconImageIndex.Variable);
			        
#line 822 "UcGrammarParser.cs"
			}
			if (state.backtracking == 0) {
#line 162 "UcGrammar.g"
			retval.Tree = root_0;
#line 826 "UcGrammarParser.cs"

			RewriteRuleTokenStream stream_sname = new RewriteRuleTokenStream(adaptor, "token sname", sname);
			RewriteRuleSubtreeStream stream_retval = new RewriteRuleSubtreeStream(adaptor, "rule retval", retval!=null ? (ITree)retval.Tree : null);
			root_0 = (CommonTree)adaptor.Nil();
			// 162:25: -> ^( UK_STATE[ $UK_STATE, \"STATE\" ] $sname ( extends )? $docComment stateBlock )
			{
#line 163 "UcGrammar.g"
				// UcGrammar.g:163:17: ^( UK_STATE[ $UK_STATE, \"STATE\" ] $sname ( extends )? $docComment stateBlock )
				{
					CommonTree root_1 = (CommonTree)adaptor.Nil();
#line 163 "UcGrammar.g"
					// Creates a new root from the `state` token with its text set to "STATE",
					// giving `^(STATE sname extends? docComment stateBlock)`.
					root_1 = (CommonTree)adaptor.BecomeRoot((CommonTree)adaptor.Create(UK_STATE286, "STATE"), root_1);
#line 838 "UcGrammarParser.cs"

#line 163 "UcGrammar.g"
					// The state name is always the first child, and the optional `extends` subtree
					// comes right after it.
					adaptor.AddChild(root_1, stream_sname.NextNode());
#line 166 "UcGrammar.g"
					// UcGrammar.g:166:21: ( extends )?
					if (stream_extends.HasNext)
					{
						adaptor.AddChild(root_1, stream_extends.NextTree());

					}
					stream_extends.Reset();

					// The doc comment is placed between `extends` and the block here, after the
					// name, whereas the local rules put it before the type.
					adaptor.AddChild(root_1, docComment);
					adaptor.AddChild(root_1, stream_stateBlock.NextTree());

					adaptor.AddChild(root_0, root_1);
				}

			}

#line 168 "UcGrammar.g"
			retval.Tree = root_0;
#line 858 "UcGrammarParser.cs"
			}

			// Ends the rule's token range at the last token the state block consumed.
			retval.Stop = (CommonToken)input.LT(-1);

			if (state.backtracking == 0)
			{
			retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
			adaptor.SetTokenBoundaries(retval.Tree, (CommonToken)retval.Start, (CommonToken)retval.Stop);
			}

			}
		}

		catch (RecognitionException e)
		{
			// On a syntax error, the rule recovers and returns an error node. `AddType` is skipped
			// if the error occurred before that call was reached.
			ReportError(e);
			Recover(input,e);
		retval.Tree = (CommonTree)adaptor.ErrorNode(input, (CommonToken)retval.Start, input.LT(-1), e);
		}

		finally {
		}
		// The `finally` block is empty because this rule pushes no scope. The result is returned
		// whether the parse succeeded, failed or recovered.
		return retval;
	}

}

}
#line default
