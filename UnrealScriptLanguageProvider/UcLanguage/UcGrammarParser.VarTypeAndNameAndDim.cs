/*
 * Parses the type-and-name part of a variable declaration. A loop first collects leading
 * modifier-or-name elements through varModifierOrName, each confirmed by a syntactic predicate,
 * and ProcessVarModifiers then splits a type and possibly a name back out of that list. One token
 * of lookahead plus further predicates then picks how the rest is read, delegating to
 * enumDefinition, structDefinition, varName and varDimension. Results flow two ways: the declared
 * name's token goes into the list from GetVariableNameScope and inline enum or struct trees go
 * into the types list on top of varDefinition_stack, while rewrite streams assemble the returned
 * tree. A caller must have pushed a varDefinition scope first, because the enum and struct paths
 * write to its top entry.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage {
public partial class UcGrammarParser : Antlr.VisualStudio.Package.AntlrParser {

    /// <summary>
    /// Parses a variable's modifiers, then one of five shapes: an inline enum definition, an inline
    /// struct definition, the function keyword used as a type, a varName rule match, or a
    /// declaration whose type and name were already consumed among the modifiers. It records the
    /// declared name in the current name scope and builds the tree AST_MOD(modifiers) type
    /// name(dimension?). While backtracking, no tree is built and no scope or type list is touched.
    /// </summary>
    [Antlr.Runtime.GrammarRule("varTypeAndNameAndDim")]
    private varTypeAndNameAndDim_return varTypeAndNameAndDim() {
        // Besides Start, Stop and Tree, the return object carries a modifiers field that is filled
        // only outside backtracking.
        varTypeAndNameAndDim_return retval = new varTypeAndNameAndDim_return(this);
        ((Antlr.Runtime.ParserRuleReturnScope<Antlr.Runtime.CommonToken>)(retval)).Start = (Antlr.Runtime.CommonToken)input.LT(1);

        // root_0 starts null and only gets a node inside an alternative's rewrite, which runs only
        // outside backtracking.
        Antlr.Runtime.Tree.CommonTree root_0 = null;

        Antlr.Runtime.CommonToken UK_FUNCTION2 = null;
        // Holds every varModifierOrName tree the loop matched, in source order; it feeds both
        // retval.modifiers and the children of AST_MOD.
        System.Collections.Generic.List<Antlr.Runtime.Tree.CommonTree> list_modifiers = null;

        // n is the varName result used by alternatives 1 to 4; alternative 5 never sets it and
        // uses variableNameTree instead.
        Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, Antlr.Runtime.CommonToken> n = null;

        Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, Antlr.Runtime.CommonToken> enumDefinition3 = null;

        Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, Antlr.Runtime.CommonToken> varDimension4 = null;

        Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, Antlr.Runtime.CommonToken> structDefinition5 = null;

        Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, Antlr.Runtime.CommonToken> varDimension7 = null;

        Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, Antlr.Runtime.CommonToken> varDimension8 = null;

        Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, Antlr.Runtime.CommonToken> varDimension9 = null;

        Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, Antlr.Runtime.CommonToken> varDimension11 = null;

        Antlr.Runtime.AstParserRuleReturnScope<Antlr.Runtime.Tree.CommonTree, Antlr.Runtime.CommonToken> varModifierOrName12 = null;


        // Rewrite streams buffer matched parts so the tree can be rebuilt in a different shape
        // once everything is parsed; they are filled only when state.backtracking is zero.
        Antlr.Runtime.Tree.RewriteRuleTokenStream stream_UK_FUNCTION = new Antlr.Runtime.Tree.RewriteRuleTokenStream(adaptor,"token UK_FUNCTION");
        Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_varModifierOrName = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor,"rule varModifierOrName");
        Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_enumDefinition = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor,"rule enumDefinition");
        Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_varName = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor,"rule varName");
        Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_varDimension = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor,"rule varDimension");
        Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_structDefinition = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor,"rule structDefinition");
        // The scope list is fetched once on entry, and each of the five alternatives adds exactly
        // one token to it on a non-backtracking pass.
        System.Collections.Generic.List<Antlr.Runtime.IToken> tokenScope = GetVariableNameScope();
        // Both are outputs of ProcessVarModifiers and stay null during backtracking, when that
        // call is skipped.
        Antlr.Runtime.Tree.CommonTree variableNameTree = null, typeTree = null;
        // Both decisions below throw NoViableAltException from inside this try, so such an error
        // skips every later step, including the name-scope update.
        try {
            {
            	// Each pass consumes one modifier-or-name element as long as predicate synpred10
            	// confirms it. The loop ends on the first token outside the listed sets or on a
            	// predicate failure. Because names are consumed here too, the type and name may
            	// end up inside list_modifiers.
            	while (true) {
            	    // alt24 defaults to 2, the exit choice; only a passing predicate switches it
            	    // to 1.
            	    int alt24=2;
            	    int LA24_0 = input.LA(1);

            	    switch (LA24_0) {
            	    case UK_FUNCTION:
            	    case UK_CLASS:
            	    case LBRACE:
            	    case UK_DELEGATE:
            	    case UK_INTERFACE:
            	    case UK_STRING:
            	    case IDENTIFIER:
            	    case UK_CONST:
            	    case 132:
            	    case UK_DEFAULT:
            	    case 137:
            	    case 140:
            	    case 143:
            	    case UK_GOTO:
            	    case 154:
            	    case 161:
            	    case UK_STATE:
            	    case UK_STATIC:
            	    case UK_SWITCH:
            	    	{
            	    	// This second lookahead is read and its value discarded. The decision that
            	    	// follows depends only on the predicate.
            	    	input.LA(2);

            	    	// The predicate is a trial parse; when it rejects the element nothing is
            	    	// consumed, and the element is left for the decision after the loop.
            	    	if ( (EvaluatePredicate(synpred10_UcGrammar_fragment)) ) {
            	    	    alt24 = 1;
            	    	}

            	    	}
            	    	break;
            	    case UK_NATIVE:
            	    case UK_ARRAY:
            	    case UK_BOOL:
            	    case UK_BYTE:
            	    case UK_FLOAT:
            	    case UK_INT:
            	    	{
            	    	if ( (EvaluatePredicate(synpred10_UcGrammar_fragment)) ) {
            	    	    alt24 = 1;
            	    	}

            	    	}
            	    	break;
            	    }


            	    // At this break the current token is still unconsumed and becomes LA29_0
            	    // below.
            	    if (alt24 != 1) break;

            	    // The follow set is pushed for error recovery inside the call and popped right
            	    // after it, before the failure check, so the stack stays balanced either way.
            	    PushFollow(Follow._varModifierOrName_in_varTypeAndNameAndDim2945);
            	    varModifierOrName12 = varModifierOrName();
            	    PopFollow();
            	    // A failing element during a speculative pass aborts the whole rule at once,
            	    // discarding whatever the list already held.
            	    if (state.failed) return retval;
            	    if ( state.backtracking == 0 )
            	    {
            	      stream_varModifierOrName.Add(varModifierOrName12.Tree);
            	    }
            	    // The list is created lazily, so it stays null when no modifiers were
            	    // consumed.
            	    if (list_modifiers == null) list_modifiers = new System.Collections.Generic.List<Antlr.Runtime.Tree.CommonTree>();
            	    // This add is not gated on backtracking, so the list also grows during a
            	    // speculative pass, though it is only read on the non-backtracking path.
            	    list_modifiers.Add(varModifierOrName12.Tree);
            	}

            	if ( state.backtracking == 0 )
            	{
            	  // Runs once, after the modifier loop ends, and may leave typeTree and
            	  // variableNameTree set from the collected modifiers. Alternatives 4 and 5 place
            	  // typeTree in the output tree, and alternative 5 also takes its name from
            	  // variableNameTree. list_modifiers is still null here when no modifier was
            	  // matched.
            	  ProcessVarModifiers(list_modifiers, out typeTree, out variableNameTree);
            	  // retval.modifiers is assigned the same list object that the AST_MOD rewrite
            	  // below reads, not a copy.
            	  retval.modifiers = list_modifiers;
            	}
            	// Each test below either assigns alt29 or leaves the method, so the switch never
            	// sees an unchecked value.
            	int alt29=5;
            	int LA29_0 = input.LA(1);

            	// Alternatives are tried in this order: enum, struct, function keyword, name-led
            	// declaration, then a bare dimension or terminator. The first alternative whose
            	// token test and syntactic predicate both pass is taken. Reordering these tests
            	// changes which shape wins when more than one could match.
            	if ( (LA29_0 == UK_ENUM) && (EvaluatePredicate(synpred11_UcGrammar_fragment)) ) {
            	    // UK_ENUM alone is not enough: synpred11 must accept the whole inline-enum
            	    // shape before alternative 1 is chosen.
            	    alt29 = 1;
            	}
            	else if ( (LA29_0 == UK_STRUCT) && (EvaluatePredicate(synpred12_UcGrammar_fragment)) ) {
            	    // Likewise synpred12 must accept the inline struct shape; the struct keyword
            	    // alone does not choose alternative 2.
            	    alt29 = 2;
            	}
            	else if ( (LA29_0 == UK_FUNCTION) ) {
            	    // The token after the function keyword decides its role. When a name-like
            	    // token follows, the keyword is a type and alternative 3 is taken. When a
            	    // bracket, brace, angle bracket, comma or semicolon follows, alternative 4 is
            	    // taken instead.
            	    int LA29_3 = input.LA(2);

            	    // The function keyword reaches this test only after synpred10 rejected it as a
            	    // modifier in the loop above, since UK_FUNCTION is one of that loop's
            	    // candidate tokens.
            	    if ( (LA29_3 == IDENTIFIER || LA29_3 == UK_CLASS || (LA29_3 >= UK_CONST && LA29_3 <= UK_DEFAULT) || LA29_3 == UK_DELEGATE || LA29_3 == 137 || LA29_3 == 140 || LA29_3 == 143 || (LA29_3 >= UK_FUNCTION && LA29_3 <= UK_GOTO) || LA29_3 == UK_INTERFACE || LA29_3 == 154 || LA29_3 == 161 || (LA29_3 >= UK_STATE && LA29_3 <= UK_STRING) || LA29_3 == UK_SWITCH) && (EvaluatePredicate(synpred13_UcGrammar_fragment))) {
            	        // For example, the function keyword followed by an identifier X is read as
            	        // type function and name X, provided synpred13 agrees.
            	        alt29 = 3;
            	    }
            	    else if ( (LA29_3 == LBRACKET || LA29_3 == LBRACE || LA29_3 == LT || LA29_3 == COMMA || LA29_3 == SEMI) && (EvaluatePredicate(synpred14_UcGrammar_fragment))) {
            	        // Here varName in alternative 4 starts at the function keyword itself, so
            	        // the keyword is read as the declared name, and typeTree from the
            	        // modifiers supplies the type.
            	        alt29 = 4;
            	    }
            	    else {
            	        // A failed guess during backtracking only sets the failed flag, so the
            	        // enclosing predicate can reject it without an exception. Outside
            	        // backtracking, a real NoViableAltException is thrown and then caught
            	        // below.
            	        if ( state.backtracking > 0 ) {state.failed = true; return retval;}
            	        Antlr.Runtime.NoViableAltException nvae_d61s3 =
            	            new Antlr.Runtime.NoViableAltException("", 61, 3, input, 2);

            	        throw nvae_d61s3;
            	    }
            	}
            	else if ( (LA29_0 == IDENTIFIER || LA29_0 == UK_CLASS || (LA29_0 >= UK_CONST && LA29_0 <= UK_DEFAULT) || LA29_0 == UK_DELEGATE || LA29_0 == 137 || LA29_0 == 140 || LA29_0 == 143 || LA29_0 == UK_GOTO || LA29_0 == UK_INTERFACE || LA29_0 == 154 || LA29_0 == 161 || (LA29_0 >= UK_STATE && LA29_0 <= UK_STRING) || LA29_0 == UK_SWITCH) && (EvaluatePredicate(synpred14_UcGrammar_fragment)) ) {
            	    // A name-like token here was not taken by the loop, and synpred14 must accept
            	    // a name-led declaration before alternative 4 is chosen; when it rejects, the
            	    // chain goes on to the remaining tests.
            	    alt29 = 4;
            	}
            	else if ( (LA29_0 == COMMA || (LA29_0 >= LBRACE && LA29_0 <= LBRACKET) || LA29_0 == LT || LA29_0 == SEMI) ) {
            	    // No predicate guards this test. For "int X;", if the loop took both words the
            	    // semicolon lands here and alternative 5 takes X from the modifiers; if it
            	    // stopped before X, X leads alternative 4 instead.
            	    alt29 = 5;
            	}
            	else {
            	    // Reached by a token that passes none of the tests above; it is handled the
            	    // same way as the function-keyword branch.
            	    if ( state.backtracking > 0 ) {state.failed = true; return retval;}
            	    Antlr.Runtime.NoViableAltException nvae_d61s0 =
            	        new Antlr.Runtime.NoViableAltException("", 61, 0, input, 1);

            	    throw nvae_d61s0;
            	}
            	// Each case consumes its own tokens, records one name and rebuilds the tree;
            	// alternatives 1 to 4 call varName, while 5 uses only what the modifiers yielded.
            	switch (alt29) {
            	    case 1 :
            	        {
            	        	{
            	        		// Both the inline definition and the variable name must parse; a
            	        		// failure in either during backtracking returns before the scope
            	        		// list is touched.
            	        		PushFollow(Follow._enumDefinition_in_varTypeAndNameAndDim2969);
            	        		enumDefinition3 = enumDefinition(false);
            	        		PopFollow();
            	        		if (state.failed) return retval;
            	        		if (state.backtracking == 0) stream_enumDefinition.Add(enumDefinition3.Tree);

            	        		// The name follows the closing brace of the inline definition, as
            	        		// V in "enum E {A, B} V[2]", where [2] is then read by
            	        		// varDimension.
            	        		PushFollow(Follow._varName_in_varTypeAndNameAndDim2974);
            	        		n = varName();
            	        		PopFollow();
            	        		if (state.failed) return retval;
            	        		if (state.backtracking == 0) stream_varName.Add(n.Tree);

            	        		int alt25=2;
            	        		int LA25_0 = input.LA(1);

            	        		// Only a left bracket starts a dimension; any other token, such as
            	        		// a comma or semicolon, ends this part and is left for the caller.
            	        		if ( (LA25_0 == LBRACKET) ) {
            	        		    alt25 = 1;
            	        		}
            	        		switch (alt25) {
            	        		    case 1 :
            	        		        {
            	        		        	PushFollow(Follow._varDimension_in_varTypeAndNameAndDim2976);
            	        		        	varDimension4 = varDimension();
            	        		        	PopFollow();
            	        		        	if (state.failed) return retval;
            	        		        	if (state.backtracking == 0) stream_varDimension.Add(varDimension4.Tree);

            	        		        }
            	        		        break;

            	        		}


            	        		if ( state.backtracking == 0 )
            	        		{
            	        		  // The declared name's start token goes into the name scope. The
            	        		  // whole enum definition tree is added to the types list of the
            	        		  // innermost varDefinition scope, so that scope must have been
            	        		  // pushed by a caller.
            	        		  tokenScope.Add(n != null ? n.Start : null); varDefinition_stack.Peek().types.Add(enumDefinition3 != null ? enumDefinition3.Tree : null);
            	        		}


            	        		// AST REWRITE
            	        		if ( (state.backtracking == 0) ) {
            	        		retval.Tree = root_0;
            	        		// stream_n wraps varName's tree so that its root node can be taken
            	        		// once as the root of the name subtree.
            	        		Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_n = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "rule n", ( n != null ? n.Tree : null ));
            	        		Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_retval = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "rule retval", ( retval != null ? retval.Tree : null ));
            	        		// When list_modifiers is null, this stream is empty and the
            	        		// AST_MOD node below gets no children.
            	        		Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_modifiers = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "token mods", list_modifiers);
            	        		// The new nil root collects three siblings in order: the AST_MOD
            	        		// subtree, the type and the name subtree.
            	        		root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        		{
            	        		    {
            	        		    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        		    // AST_MOD is an imaginary node with no source token, and it is
            	        		    // created even when no modifiers exist.
            	        		    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot((Antlr.Runtime.Tree.CommonTree)adaptor.Create(AST_MOD, "AST_MOD"), root_1);

            	        		    while ( stream_modifiers.HasNext ) {
            	        		        adaptor.AddChild(root_1, stream_modifiers.NextTree());

            	        		    }
            	        		    // Reset lets the same streams be read again, but each
            	        		    // alternative builds its tree only once.
            	        		    stream_modifiers.Reset();

            	        		    // In every alternative AST_MOD comes first among the siblings,
            	        		    // followed by the type and then the name.
            	        		    adaptor.AddChild(root_0, root_1);
            	        		    }
            	        		    // Only the first child of the enum definition tree becomes the
            	        		    // type node here; a broken enum's error node has none.
            	        		    adaptor.AddChild(root_0, (enumDefinition3 != null ? enumDefinition3.Tree : null).GetChild(0));
            	        		    {
            	        		    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        		    // NextNode takes a single node from varName's result to serve
            	        		    // as this root.
            	        		    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot(stream_n.NextNode(), root_1);

            	        		    // The dimension is optional, so the name node gets at most one
            	        		    // child, and only when a bracket followed the name.
            	        		    if ( stream_varDimension.HasNext ) {
            	        		        adaptor.AddChild(root_1, stream_varDimension.NextTree());

            	        		    }
            	        		    stream_varDimension.Reset();

            	        		    adaptor.AddChild(root_0, root_1);
            	        		    }

            	        		}

            	        		// retval.Tree now points at the rebuilt nil root, the same root_0
            	        		// that the post-processing at the end of the method reads.
            	        		retval.Tree = root_0;
            	        		}

            	        	}


            	        }
            	        break;
            	    case 2 :
            	        {
            	        	{
            	        		PushFollow(Follow._structDefinition_in_varTypeAndNameAndDim3014);
            	        		// The struct path mirrors the enum path step for step, including
            	        		// the types-list entry, and differs only in which child of the
            	        		// definition serves as the type.
            	        		structDefinition5 = structDefinition(false);
            	        		PopFollow();
            	        		if (state.failed) return retval;
            	        		if (state.backtracking == 0) stream_structDefinition.Add(structDefinition5.Tree);

            	        		PushFollow(Follow._varName_in_varTypeAndNameAndDim3019);
            	        		n = varName();
            	        		PopFollow();
            	        		if (state.failed) return retval;
            	        		if (state.backtracking == 0) stream_varName.Add(n.Tree);

            	        		int alt26=2;
            	        		int LA26_0 = input.LA(1);

            	        		if ( (LA26_0 == LBRACKET) ) {
            	        		    alt26 = 1;
            	        		}
            	        		switch (alt26) {
            	        		    case 1 :
            	        		        {
            	        		        	PushFollow(Follow._varDimension_in_varTypeAndNameAndDim3021);
            	        		        	varDimension7 = varDimension();
            	        		        	PopFollow();
            	        		        	if (state.failed) return retval;
            	        		        	if (state.backtracking == 0) stream_varDimension.Add(varDimension7.Tree);

            	        		        }
            	        		        break;

            	        		}


            	        		if ( state.backtracking == 0 )
            	        		{
            	        		  tokenScope.Add(n != null ? n.Start : null); varDefinition_stack.Peek().types.Add(structDefinition5 != null ? structDefinition5.Tree : null);
            	        		}


            	        		// AST REWRITE
            	        		if ( (state.backtracking == 0) ) {
            	        		retval.Tree = root_0;
            	        		Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_n = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "rule n", ( n != null ? n.Tree : null ));
            	        		Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_retval = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "rule retval", ( retval != null ? retval.Tree : null ));
            	        		Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_modifiers = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "token mods", list_modifiers);
            	        		root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        		{
            	        		    {
            	        		    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        		    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot((Antlr.Runtime.Tree.CommonTree)adaptor.Create(AST_MOD, "AST_MOD"), root_1);

            	        		    while ( stream_modifiers.HasNext ) {
            	        		        adaptor.AddChild(root_1, stream_modifiers.NextTree());

            	        		    }
            	        		    stream_modifiers.Reset();

            	        		    adaptor.AddChild(root_0, root_1);
            	        		    }
            	        		    // The struct's name (the child after its AST_MOD) becomes the type node.
            	        		    adaptor.AddChild(root_0, (structDefinition5 != null ? structDefinition5.Tree : null).GetChild(1));
            	        		    {
            	        		    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        		    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot(stream_n.NextNode(), root_1);

            	        		    if ( stream_varDimension.HasNext ) {
            	        		        adaptor.AddChild(root_1, stream_varDimension.NextTree());

            	        		    }
            	        		    stream_varDimension.Reset();

            	        		    adaptor.AddChild(root_0, root_1);
            	        		    }

            	        		}

            	        		retval.Tree = root_0;
            	        		}

            	        	}


            	        }
            	        break;
            	    case 3 :
            	        {
            	        	{
            	        		// The function keyword itself becomes the type node in the output
            	        		// tree.
            	        		UK_FUNCTION2 = (Antlr.Runtime.CommonToken)Match(input,UK_FUNCTION,Follow._UK_FUNCTION_in_varTypeAndNameAndDim3061); if (state.failed) return retval; 
            	        		// Unlike alternatives 1 and 2, the type here is a token, kept in a
            	        		// token stream so that a node can be created from it during the
            	        		// rewrite.
            	        		if (state.backtracking == 0) {stream_UK_FUNCTION.Add(UK_FUNCTION2);}

            	        		// varName starts after the function keyword, so the name is the
            	        		// token that synpred13 accepted behind it.
            	        		PushFollow(Follow._varName_in_varTypeAndNameAndDim3065);
            	        		n = varName();
            	        		PopFollow();
            	        		if (state.failed) return retval;
            	        		if (state.backtracking == 0) stream_varName.Add(n.Tree);

            	        		int alt27=2;
            	        		int LA27_0 = input.LA(1);

            	        		if ( (LA27_0 == LBRACKET) ) {
            	        		    alt27 = 1;
            	        		}
            	        		switch (alt27) {
            	        		    case 1 :
            	        		        {
            	        		        	PushFollow(Follow._varDimension_in_varTypeAndNameAndDim3067);
            	        		        	varDimension8 = varDimension();
            	        		        	PopFollow();
            	        		        	if (state.failed) return retval;
            	        		        	if (state.backtracking == 0) stream_varDimension.Add(varDimension8.Tree);

            	        		        }
            	        		        break;

            	        		}


            	        		if ( state.backtracking == 0 )
            	        		{
            	        		  // Only the name is recorded here. Unlike the enum and struct
            	        		  // cases, nothing is added to the scope's types list.
            	        		  tokenScope.Add(n != null ? n.Start : null); 
            	        		}


            	        		// AST REWRITE
            	        		if ( (state.backtracking == 0) ) {
            	        		// The rewrite has the same shape as alternatives 1 and 2, with the
            	        		// function token in the type position.
            	        		retval.Tree = root_0;
            	        		Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_n = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "rule n", ( n != null ? n.Tree : null ));
            	        		Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_retval = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "rule retval", ( retval != null ? retval.Tree : null ));
            	        		Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_modifiers = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "token mods", list_modifiers);
            	        		root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        		{
            	        		    {
            	        		    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        		    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot((Antlr.Runtime.Tree.CommonTree)adaptor.Create(AST_MOD, "AST_MOD"), root_1);

            	        		    while ( stream_modifiers.HasNext ) {
            	        		        adaptor.AddChild(root_1, stream_modifiers.NextTree());

            	        		    }
            	        		    stream_modifiers.Reset();

            	        		    adaptor.AddChild(root_0, root_1);
            	        		    }
            	        		    // NextNode on a token stream creates a fresh tree node from
            	        		    // the matched function token.
            	        		    adaptor.AddChild(root_0, stream_UK_FUNCTION.NextNode());
            	        		    {
            	        		    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        		    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot(stream_n.NextNode(), root_1);

            	        		    if ( stream_varDimension.HasNext ) {
            	        		        adaptor.AddChild(root_1, stream_varDimension.NextTree());

            	        		    }
            	        		    stream_varDimension.Reset();

            	        		    adaptor.AddChild(root_0, root_1);
            	        		    }

            	        		}

            	        		retval.Tree = root_0;
            	        		}

            	        	}


            	        }
            	        break;
            	    case 4 :
            	        {
            	        	{
            	        		// varName starts at whatever token chose alternative 4: either a
            	        		// name-like token or the function keyword followed by a bracket,
            	        		// brace, angle bracket, comma or semicolon.
            	        		PushFollow(Follow._varName_in_varTypeAndNameAndDim3115);
            	        		n = varName();
            	        		PopFollow();
            	        		if (state.failed) return retval;
            	        		if (state.backtracking == 0) stream_varName.Add(n.Tree);

            	        		int alt28=2;
            	        		int LA28_0 = input.LA(1);

            	        		if ( (LA28_0 == LBRACKET) ) {
            	        		    alt28 = 1;
            	        		}
            	        		switch (alt28) {
            	        		    case 1 :
            	        		        {
            	        		        	PushFollow(Follow._varDimension_in_varTypeAndNameAndDim3117);
            	        		        	varDimension9 = varDimension();
            	        		        	PopFollow();
            	        		        	if (state.failed) return retval;
            	        		        	if (state.backtracking == 0) stream_varDimension.Add(varDimension9.Tree);

            	        		        }
            	        		        break;

            	        		}


            	        		if ( state.backtracking == 0 )
            	        		{
            	        		  // As in alternative 3, only the name is recorded, and nothing
            	        		  // from typeTree is added to the types list.
            	        		  tokenScope.Add(n != null ? n.Start : null); 
            	        		}


            	        		// AST REWRITE
            	        		if ( (state.backtracking == 0) ) {
            	        		// The rewrite mirrors the earlier alternatives, but the type
            	        		// position holds typeTree, taken from the modifiers, instead of a
            	        		// parsed type.
            	        		retval.Tree = root_0;
            	        		Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_n = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "rule n", ( n != null ? n.Tree : null ));
            	        		Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_retval = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "rule retval", ( retval != null ? retval.Tree : null ));
            	        		Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_modifiers = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "token mods", list_modifiers);
            	        		root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        		{
            	        		    {
            	        		    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        		    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot((Antlr.Runtime.Tree.CommonTree)adaptor.Create(AST_MOD, "AST_MOD"), root_1);

            	        		    while ( stream_modifiers.HasNext ) {
            	        		        adaptor.AddChild(root_1, stream_modifiers.NextTree());

            	        		    }
            	        		    stream_modifiers.Reset();

            	        		    adaptor.AddChild(root_0, root_1);
            	        		    }
            	        		    // typeTree comes from ProcessVarModifiers. If it is null, the
            	        		    // AST_MOD node is followed directly by the name node.
            	        		    adaptor.AddChild(root_0, typeTree);
            	        		    {
            	        		    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        		    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot(stream_n.NextNode(), root_1);

            	        		    if ( stream_varDimension.HasNext ) {
            	        		        adaptor.AddChild(root_1, stream_varDimension.NextTree());

            	        		    }
            	        		    stream_varDimension.Reset();

            	        		    adaptor.AddChild(root_0, root_1);
            	        		    }

            	        		}

            	        		retval.Tree = root_0;
            	        		}

            	        	}


            	        }
            	        break;
            	    case 5 :
            	        {
            	        	// Alternative 5 consumes nothing unless a left bracket starts a
            	        	// dimension, so the comma, semicolon, brace or angle bracket that
            	        	// chose it stays in the input for the caller.
            	        	int alt30=2;
            	        	int LA30_0 = input.LA(1);

            	        	if ( (LA30_0 == LBRACKET) ) {
            	        	    alt30 = 1;
            	        	}
            	        	switch (alt30) {
            	        	    case 1 :
            	        	        {
            	        	        	// A dimension here attaches to the name taken from the
            	        	        	// modifiers, for example the [4] after a type and name
            	        	        	// that the loop already consumed.
            	        	        	PushFollow(Follow._varDimension_in_varTypeAndNameAndDim3158);
            	        	        	varDimension11 = varDimension();
            	        	        	PopFollow();
            	        	        	if (state.failed) return retval;
            	        	        	if (state.backtracking == 0) stream_varDimension.Add(varDimension11.Tree);

            	        	        }
            	        	        break;

            	        	}

            	        	// Outside backtracking this step needs variableNameTree to be set by
            	        	// ProcessVarModifiers, since its Token is read directly.
            	        	if ( state.backtracking == 0 )
            	        	{
            	        	  // The recorded token is the name that was taken out of the
            	        	  // modifiers, not one parsed by varName.
            	        	  tokenScope.Add(variableNameTree.Token);
            	        	}


            	        	// AST REWRITE
            	        	if ( (state.backtracking == 0) ) {
            	        	// No stream_n is built here because varName never ran; the name
            	        	// subtree is rooted at variableNameTree directly.
            	        	retval.Tree = root_0;
            	        	Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_retval = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "rule retval", ( retval != null ? retval.Tree : null ));
            	        	Antlr.Runtime.Tree.RewriteRuleSubtreeStream stream_modifiers = new Antlr.Runtime.Tree.RewriteRuleSubtreeStream(adaptor, "token mods", list_modifiers);
            	        	root_0 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        	{
            	        	    {
            	        	    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        	    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot((Antlr.Runtime.Tree.CommonTree)adaptor.Create(AST_MOD, "AST_MOD"), root_1);

            	        	    while ( stream_modifiers.HasNext ) {
            	        	        adaptor.AddChild(root_1, stream_modifiers.NextTree());

            	        	    }
            	        	    stream_modifiers.Reset();

            	        	    adaptor.AddChild(root_0, root_1);
            	        	    }
            	        	    adaptor.AddChild(root_0, typeTree);
            	        	    {
            	        	    Antlr.Runtime.Tree.CommonTree root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.Nil();
            	        	    // The name node built from the modifiers becomes the root, with
            	        	    // the optional dimension as its child.
            	        	    root_1 = (Antlr.Runtime.Tree.CommonTree)adaptor.BecomeRoot(variableNameTree, root_1);

            	        	    if ( stream_varDimension.HasNext ) {
            	        	        adaptor.AddChild(root_1, stream_varDimension.NextTree());

            	        	    }
            	        	    stream_varDimension.Reset();

            	        	    adaptor.AddChild(root_0, root_1);
            	        	    }

            	        	}

            	        	// This alternative's rebuilt list becomes retval.Tree like the others,
            	        	// so the end of the method treats all five shapes the same way.
            	        	retval.Tree = root_0;}
            	        }
            	        break;

            	}


            }

            ((Antlr.Runtime.ParserRuleReturnScope<Antlr.Runtime.CommonToken>)(retval)).Stop = (Antlr.Runtime.CommonToken)input.LT(-1);

            if ( state.backtracking == 0 )
            {
            	// Post-processing collapses the nil root. The token boundaries then span from the
            	// first modifier to the last token consumed.
            	retval.Tree = (Antlr.Runtime.Tree.CommonTree)adaptor.RulePostProcessing(root_0);
            	adaptor.SetTokenBoundaries(retval.Tree, (Antlr.Runtime.IToken) ((Antlr.Runtime.ParserRuleReturnScope<Antlr.Runtime.CommonToken>)(retval)).Start, (Antlr.Runtime.IToken) ((Antlr.Runtime.ParserRuleReturnScope<Antlr.Runtime.CommonToken>)(retval)).Stop);
            }
        }
        catch (Antlr.Runtime.RecognitionException re) {
            // After reporting, Recover skips input and an error node covering the consumed span
            // replaces the tree, so the caller always receives a non-null tree outside
            // backtracking.
            ReportError(re);
            Recover(input,re);
        	retval.Tree = (Antlr.Runtime.Tree.CommonTree)adaptor.ErrorNode(input, (Antlr.Runtime.IToken) ((Antlr.Runtime.ParserRuleReturnScope<Antlr.Runtime.CommonToken>)(retval)).Start, input.LT(-1), re);
        }
        finally {
        }
        // A failed speculative pass returns earlier with state.failed set and no tree; each call
        // site in this file checks state.failed right after the call.
        return retval;
    }

}
}
